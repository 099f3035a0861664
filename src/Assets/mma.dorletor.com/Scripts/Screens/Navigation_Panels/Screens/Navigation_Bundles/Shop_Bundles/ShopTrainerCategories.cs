/*
 * Staff menu with a trainers tile and a coaches tile. Both open the Shop_Trainers screen; they
 * call ShopTrainers.Init with false for trainers and true for coaches. During navigation with IDs,
 * the class checks which of those IDs are among the gym's available trainers and highlights the
 * trainers tile, the coaches tile or both, depending on IsCoach.
 */
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;

public class ShopTrainerCategories : GridScreen
{
    private GIBigSelect trainersItem;

    private GIBigSelect coachesItem;

    public override void Init()
    {
        FillCategories();
        base.Init();
    }

    private void FillCategories()
    {
        trainersItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        trainersItem.Init(ScriptLocalization.Screens_Titles.trainers, new EventDelegate(this, "OnTrainersPressed"), MMAScreen_Type.Shop_Trainers, "BigSelect_GymTrainer", false, NotificationTypes.NONE, 1f, _screenAtlas);

        coachesItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        // Both tiles name Shop_Trainers as their target screen; only the bool passed to
        // ShopTrainers.Init in the handlers tells the two apart.
        coachesItem.Init(ScriptLocalization.Screens_Titles.coaches, new EventDelegate(this, "OnCoachesPressed"), MMAScreen_Type.Shop_Trainers, "BigSelect_FightCoach", false, NotificationTypes.NONE, 1f, _screenAtlas);

        if (sequenced)
        {
            var sequencedItems = new System.Collections.Generic.List<GridItem>();
            sequencedItems.Add(trainersItem);
            sequencedItems.Add(coachesItem);
            StartCoroutine(PlaySequence(sequencedItems));
        }
    }

    private void OnTrainersPressed()
    {
        var screen = ((ShopTrainers)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Trainers));
        screen.Init(false);
    }

    private void OnCoachesPressed()
    {
        var screen = ((ShopTrainers)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Trainers));
        screen.Init(true);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Common.Staff, false);
    }

    public override void ShowNavigation(MMAScreen_Type nextScreenType, Common.Enums.QuestAction questAction, short[] ids, bool shouldHighlight = true)
    {
        // Without IDs, the base handling runs with the caller's highlight flag and no tile is
        // highlighted here.
        if (ids == null)
        {
            base.ShowNavigation(nextScreenType, questAction, null, shouldHighlight);
            return;
        }

        // With IDs, the base highlight is turned off and the tiles are highlighted below. Example:
        // ids {5, 9}, where 5 is an available coach and 9 an available trainer, gives both tiles;
        // ids not in AvailableTrainers give none.
        base.ShowNavigation(nextScreenType, questAction, ids, false);
        bool hasTrainer = false;
        bool hasCoach = false;

        foreach (var item in Singleton<GymManager>.Instance.Gym.AvailableTrainers)
        {
            if (ids.Contains(item.Key))
            {
                if (item.Value.IsCoach())
                {
                    hasCoach = true;
                }
                else
                {
                    hasTrainer = true;
                }
            }
        }

        if (hasCoach)
        {
            AddNavigationHighlight(coachesItem.gameObject.GetComponent<UIWidget>(), false);
        }

        if (hasTrainer)
        {
            AddNavigationHighlight(trainersItem.gameObject.GetComponent<UIWidget>(), false);
        }
    }

}


/// <summary>
/// Holds one trainer's ID together with its navigation and free flags; the constructor sets all
/// three fields.
/// </summary>
public struct ShopTrainerElementData
{
    public short TrainerID;
    public bool ShowNavigation;
    public bool IsFree;

    public ShopTrainerElementData(short TrainerID, bool ShowNavigation, bool IsFree)
    {
        this.TrainerID = TrainerID;
        this.ShowNavigation = ShowNavigation;
        this.IsFree = IsFree;
    }
}

/*
 * Lists trainer ids in an infinite scrolling grid: the gym's available trainers, filtered to
 * coaches or non-coaches, or, in staff overview mode, the hired trainers, each sorted by tier.
 * Init sets the mode, retitles the screen and rebuilds the id list. ReadyToReload runs the base
 * grid setup the first time and later refetches rows through GetData, which wraps each id with
 * flags. Choosing a fighter in the dropdown sets compareFighter and pushes it to the visible
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Assets.Scripts.User;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;


public class ShopTrainers : InfiniteGridScreen
{
    bool isCoach;

    List<TrainerElements> trainerElements = new List<TrainerElements>();

    [SerializeField]
    GameObject noTrainersLabel;
    
    /// <summary>
    /// Trainer ids in display order; GetData indexes into it by grid position, so it must be filled
    /// before the grid asks for rows.
    /// </summary>
    List<short> trainersList;

    FighterInfo compareFighter;
    [SerializeField]
    UIPopupList dropDown;
    [SerializeField]
    UILabel compareNameLabel;

    bool staffOverview;

    public void InitOverview()
    {
        staffOverview = true;
        Init(true);
    }

    public void Init(bool _isCoach)
    {
        isCoach = _isCoach;
        RefreshScreen();
        ReloadTrainers();
        // Invoked by name after 0.15 seconds, so the scroll view is reset after the reload rather
        // than within the same call.
        Invoke("ResetPosition", 0.15f);
    }

    void ResetPosition()
    {
        scrollViewManager.mScrollView.ResetPosition();
    }

    /// <summary>
    /// Does nothing; the base grid setup runs instead from ReadyToReload, once trainersList has
    /// been filled.
    /// </summary>
    public override void Init()
    {
    }

    /// <summary>
    /// Ensures compareFighter has its additional DTO before use: when it is missing, a loading
    /// animation shows while it loads, and the callback then updates the cells and reloads rows.
    /// With no fighter chosen, the cells receive null and no row reload follows.
    /// </summary>
    void LoadFighterAdditionalDTO()
    {
        if(compareFighter != null)
        {
            if(compareFighter.fighterAdditionalDTO == null)
            {
                Singleton<PopupSystem>.Instance.ShowLoadingAnimation(null, null);
                Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(compareFighter, () => {
                    Singleton<PopupSystem>.Instance.HideLoadingAnimation();
                    FeedComparerToTrainers();
                    ReadyToReload();
                }, null);
            }
            else
            {
                FeedComparerToTrainers();
                ReadyToReload();
            }
        }
        else
        {
            FeedComparerToTrainers();
        }
    }
    void FeedComparerToTrainers()
    {
        foreach(UIWidget child in scrollViewManager.mChildren)
        {
            child.gameObject.GetComponent<TrainerElements>().UpdateFighterToCompare(compareFighter);
        }
    }

    /// <summary>
    /// The first call performs the base grid initialisation; later calls refetch rows from index 0
    /// up to GetDataMaxIndex(getDataCount) so the cells redraw with current data.
    /// </summary>
    void ReadyToReload()
    {
        if (!isInited)
        {
            base.Init();
        }
        else
        {
            GetData(0, GetDataMaxIndex(getDataCount), TableDataReceived);
        }
    }

    void ChargeFighterDropDown()
    {
        dropDown.Clear();
        dropDown.AddItem(I2.Loc.ScriptLocalization.Game_Common.none);
        foreach (var fighter in Singleton<GymManager>.Instance.Gym.AllFighters)
        {
            if (fighter.Value.IsRecruited)
                dropDown.AddItem(fighter.Value.fighterSimpleDTO.Info.GetFighterInfo().GetFullname());
        }
        dropDown.isAnimated = false;
        compareNameLabel.text = I2.Loc.ScriptLocalization.Game_Common.none;
    }

    public void CompareFighterChosen()
    {

        if (!isInited)
            return;

        if (dropDown.value.Equals(I2.Loc.ScriptLocalization.Game_Common.none))
        {
            compareFighter = null;
        }
        else
        {
            // Fighters are matched by full name, so with duplicate names the first match wins;
            // with no match, the default pair gives a null fighter.
            var newComparingFighter = Singleton<GymManager>.Instance.Gym.AllFighters.FirstOrDefault(f => f.Value.fighterSimpleDTO.Info.GetFighterInfo().GetFullname().Equals(dropDown.value));
            compareFighter = newComparingFighter.Value;
        }
        if (!dropDown.value.Equals(string.Empty))
        {
            compareNameLabel.text = dropDown.value;
        }
        LoadFighterAdditionalDTO();
    }

    public void ReloadTrainers()
    {
        if(trainersList != null)
        {
            trainersList.Clear();
        }

        trainersList = staffOverview ? GetHiredTrainers() : GetAvailableTrainers(isCoach);

        ResetData(false);
        ReadyToReload();
    }

    List<short> GetAvailableTrainers(bool isCoach)
    {
        List<short> ids = new List<short>();

        // Keeps entries whose coach flag matches, in ascending tier order; OrderBy is stable, so
        // equal tiers keep dictionary order. Only the keys are returned.
        var trainers = Singleton<GymManager>.Instance.Gym.AvailableTrainers.Where(t => t.Value.IsCoach() == isCoach).OrderBy(x => x.Value.Tier);
        foreach (var trainer in trainers)
        {
            ids.Add(trainer.Key);
        }
        return ids;
    }

    List<short> GetHiredTrainers()
    {
        List<short> ids = new List<short>();
        var trainers = Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed.OrderBy(t => t.Value.trainerGRSI.Tier);
        foreach (var trainer in trainers)
        {
            ids.Add(trainer.Key);
        }

        return ids;
    }

    void OnTrainerPressed(short theTrainerId)
    {
        ShopStaffItemInfo ssii = Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Item_StaffInfo) as ShopStaffItemInfo;
        ssii.Init(theTrainerId, staffOverview);
        ssii.Open(false);
    }

    public override void RefreshScreen()
    {
        if (staffOverview)
        {
            NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.staffOverview);
        }
        else if(isCoach)
        {
            NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.coaches, true);
        }
        else
        {
            NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.trainers, true);
        }
        base.RefreshScreen();
    }

    protected override void TableCellCreated(GameObject theObject)
    {
        TrainerElements element = theObject.GetComponent<TrainerElements>();
        // Each cell gets the press callback, the current comparison fighter and the mode, so cells
        // created after a comparison choice already show it.
        element.Init(OnTrainerPressed, compareFighter, staffOverview);
        NavigationScreenElement nse = element.GetOrAddComponent<NavigationScreenElement>();
        nse.SetScreenNavigateTo(MMAScreen_Type.Shop_Item_StaffInfo);
        trainerElements.Add(element);
    }

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        List<object> dataItems = new List<object>();
        // Example: startPlace 4 and count 3 build entries for trainersList[4], [5] and [6]; the
        // range must stay within the list.
        for(int i=startPlace; i<startPlace + count; i++)
        {
            // The second flag is true while navigation is shown and the id is in NavItemIDS, or
            // NavItemIDS is null; the third flag marks the free-trainer recruit quest.
            dataItems.Add(new ShopTrainerElementData(trainersList[i],
                (ShowingNavigation && (NavItemIDS == null || NavItemIDS.Contains(trainersList[i]))),
                QuestAction == QuestAction.RecruitFreeTrainer
            ));
        }
        receivedCallback(dataItems);
        noTrainersLabel.gameObject.SetActive(scrollViewManager.itemDatas.Count == 0);
    }

    protected override int ScrollDataCount
    {
        get
        {
            return trainersList.Count;
        }
    }

    public override void ShowNavigation(MMAScreen_Type nextScreenType, QuestAction questAction, short[] ids, bool shouldHighlight = true)
    {
        base.ShowNavigation(nextScreenType, questAction, ids, false);
        // When any available trainer is a coach, navigation is hidden again at once and further
        // showing is stopped.
        if (Singleton<GymManager>.Instance.Gym.AvailableTrainers.Any(t => t.Value.IsCoach()))
        {
            HideNavigations(true);
        }
    }

    public override void HideNavigations(bool stopShowing)
    {
        base.HideNavigations(stopShowing);
        // Each tracked cell loses its highlight object and returns to its normal look.
        trainerElements.ForEach(te => {
            if(te.highlighting != null)
            {
                Destroy(te.highlighting.gameObject);
            }
            te.SetNormalState();
        });
    }
}

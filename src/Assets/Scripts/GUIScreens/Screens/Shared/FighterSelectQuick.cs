/*
 * Lets the player choose their own fighter for a quick fight, in one of two modes set right after
 * the screen opens. In difficulty mode a pick checks the difficulty's gold price and opens
 * FightOpponentFound. In fighter mode, set with a friend's fighter as the opponent, the pre-fight
 * screens open directly with difficulty id 1. Init preloads icons for the gym's fighters, or for
 * the tutorial appearances, and the load callback builds the list.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.User;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;

public class FighterSelectQuick : FighterSelect
{
    private Difficulty theDifficulty;
    private FighterInfo selectedFighter;
    private FighterInfo opponentFighter;
    private SelectMode currentMode;
    /// <summary>
    /// Keeps the list build to a single run even if OnResoursesLoaded is called again, for example
    /// after the preload each fighter click starts.
    /// </summary>
    private bool alreadyLoaded;

    public override void Init()
    {
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.AllFighters, this, false);
        }
        else
        {
            Singleton<IconManager>.Instance.PreloadFightersFromBytes(Singleton<TutorialManager>.Instance.TutorialData.RecruitAppearances, this, false);
        }
    }
    public void InitDifficultyMode(Difficulty theDifficulty)
    {
        currentMode = SelectMode.DifficultyMode;
        this.theDifficulty = theDifficulty;
    }

    public void InitFighterMode(FighterInfo opponentFighter)
    {
        currentMode = SelectMode.FighterMode;
        this.opponentFighter = opponentFighter;
    }

    public override void OnResoursesLoaded()
    {
        if (!alreadyLoaded)
        {
            base.Init(null, OnFighterClick, null, false, true, true, MMAScreen_Type.Fight_Quick_Found);
            alreadyLoaded = true;
        }
    }
    private void OnFighterClick(FighterInfo theFighter)
    {
        selectedFighter = theFighter;
        Singleton<IconManager>.Instance.PreloadFightersFromList(new Dictionary<long, FighterInfo>{{selectedFighter.ID, selectedFighter}}, this, false);
        // If neither Init*Mode method ran, currentMode keeps its default of DifficultyMode and
        // theDifficulty stays null.
        if (currentMode == SelectMode.DifficultyMode)
            OpenOpponentFoundScreen();
        else if (currentMode == SelectMode.FighterMode)
        {
            NavigationBundlesHelper.OpenPreFightInfoBundleScreens(selectedFighter, opponentFighter, Common.Enums.FightType.QuickFight, timeBeforeFight: 180, difficultyID: 1);
            Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.COMMIT);
        }
    }

    private void OpenOpponentFoundScreen()
    {
        // Compares the first price entry of the difficulty's grid row with gold; an equal amount
        // passes, so a price of 100 with 100 gold opens the next screen.
        if (Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.QuickFightGSI>().Get(theDifficulty.difficultyId).Price[0].Count <= AccountState.User.Gold.Count)
        {
            Log.i("[FightDifficulty] SelectDifficulty {0}", theDifficulty.difficultyId);

            var bundle = mmaManager.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_Found) as FightOpponentFound;
            bundle.Init(selectedFighter, theDifficulty);
        }
        else
        {
            // The message names the difficulty row whose price was more than the player's gold.
            Singleton<PopupSystem>.Instance.ShowMessagePopup(
                string.Format(I2.Loc.ScriptLocalization.Screens_Popup.fight_difficultyNoCash, Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.QuickFightGSI>().Get(theDifficulty.difficultyId).Name));
        }
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.fighterSelect, false);
    }

    public void StartTutorial(System.Action onTapOnFighter)
    {
        StartCoroutine(WaitAndActivateTutorial(onTapOnFighter));
    }
    /// <summary>
    /// Waits one frame at a time until the base class has built FightersTable, then passes it the
    /// tap callback. If the table is never built, the coroutine keeps waiting.
    /// </summary>
    IEnumerator WaitAndActivateTutorial(System.Action onTapOnFighter)
    {
        while (FightersTable == null)
        {
            yield return new WaitForEndOfFrame();
        }
        FightersTable.OnActivateRecruitTutorialSecond(onTapOnFighter);
    }
    private enum SelectMode
    {
        DifficultyMode,
        FighterMode
    }
}

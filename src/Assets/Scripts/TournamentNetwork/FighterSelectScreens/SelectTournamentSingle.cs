/*
 * Lets the player pick one fighter for a tournament. Init preloads fighter icons, from the gym's
 * fighters or, in the tutorial, from the recruit appearance bytes, and passes this screen to the
 * icon manager. When OnResoursesLoaded runs, the overloaded Init builds the fighter table a single
 * time, with OnFighterClick as the click callback. A click sends a join-tournament request
 * carrying only that fighter's ID and shows a popup on success. It then also sends a
 * list-tournaments request. InitDifficultyMode and InitFighterMode only record a mode together
 * with a difficulty or an opponent.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Helpers;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse.Tournaments;
using Obravel.Operations.CustomOperations;

public class SelectTournamentSingle : FighterSelect
{
    private enum SelectMode
    {
        DifficultyMode,
        FighterMode
    }

    private Difficulty theDifficulty;

    private FighterInfo selectedFighter;

    private FighterInfo opponentFighter;

    private SelectMode currentMode;

    /// <summary>
    /// Guards OnResoursesLoaded so the table is built only once; without it each further call would
    /// add another table child.
    /// </summary>
    private bool alreadyLoaded;

    private TournamentFighterTable fighterTable;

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
            // Null fighters, OnFighterClick as the click handler, no tick handler, cooldowns not
            // ignored, and the recruit and gym-fighter flags set.
            Init(null, OnFighterClick, null, false, true, true, MMAScreen_Type.Fight_Quick_Found);
            alreadyLoaded = true;
        }
    }

    public override void Init(Dictionary<long, FighterInfo> fighters, Action<FighterInfo> fighterClickCallback,
        Action<FighterInfo, bool> fighterTickClickCallback, bool _ignoreCD, bool IsRecruit, bool isGymFighters,
        MMAScreen_Type navScreen)
    {
        // These flags are assigned before base.Init so they are already in place when the base
        // setup runs.
        ignoreCD = _ignoreCD;
        showRecruit = IsRecruit;
        base.Init();
        FighterClickCallback = fighterClickCallback;
        FighterTickClickCallback = fighterTickClickCallback;

        // The table is created as a child of this screen and gets the inherited ClickFighter, not
        // FighterClickCallback directly.
        fighterTable = NGUITools.AddChild(gameObject, FightersTablePrefab.gameObject).GetComponent<TournamentFighterTable>();
        fighterTable.Init(fighters, ClickFighter, null);
    }

    private void OnFighterClick(FighterInfo theFighter)
    {
        selectedFighter = theFighter;

        // The join request and the list request are sent one after the other without waiting, so
        // the list request does not depend on whether joining succeeded.
        CustomNetwork.Operations.JoinTournamentOp.SendRequest((response) =>
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Tournament.Tournament_Joined);
        },
        new JoinTournamentRequest(new List<long>() { selectedFighter.ID}, 3),
        (returnCode) => { OperationErrorHandler.SimpleMessageShowPopup(returnCode); });

        CustomNetwork.Operations.ListTournamentsOp.SendRequest(
          (response) =>
          {
          },
          new ListTournamentsRequest(),
          (returnCode) => { OperationErrorHandler.SimpleMessageShowPopup(returnCode); });
    }



    public override void RefreshScreen()
    {
        // The title is set after the base refresh.
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.fighterSelect);
    }
}

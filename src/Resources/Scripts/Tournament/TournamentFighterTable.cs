/*
 * Fills a tournament fighter grid with the gym's owned fighters and hooks up the select and
 * tick-select callbacks. When the gym has no fighters loaded, it asks the server for the roster
 * first. A loading popup covers that request. Init runs the roster checks right after starting
 * this work.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Assets.Scripts.User;
using Common.Operations.RequestAndResponse;
using I2.Loc;

public class TournamentFighterTable : FightersTable
{

    public void Init(Dictionary<long, FighterInfo> spawnFighters, System.Action<FighterInformationElements> fighterSelectAction, Action<FighterInformationElements, bool> fighterTickSelectAction, Action _elementsLoaded = null)
    {
        elementsLoaded = _elementsLoaded;
        this.spawnFighters = spawnFighters;
        FighterSelectAction = fighterSelectAction;
        FighterTickSelectAction = fighterTickSelectAction;
        // In the tutorial no fighters are spawned here, but the roster checks below still run.
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            SpawnFighters();
        }
        CheckFullRoster();
        CheckNoFighters();

        // Anchors this widget to the nearest parent panel, only when both the panel and the widget
        // exist.
        var panel = this.GetComponentInParent<UIPanel>();
        if (panel != null && this.GetComponent<UIWidget>() != null)
            this.GetComponent<UIWidget>().SetAnchor(panel.gameObject);
    }

    void SpawnFighters(bool isTutorial = false, System.Action<FighterInformationElements> onClickAction = null)
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation(ScriptLocalization.Screens_Popup.game_loading);
        // An empty AllFighters list means the roster is not loaded yet, so it is fetched before
        // populating.
        if (Singleton<GymManager>.Instance.Gym.AllFighters.Count == 0)
        {
            CustomNetwork.Operations.UserFightersOp.SendRequest((UserFightersResponse response) =>
            {
                Singleton<GymManager>.Instance.Gym.RefreshFighters(response);
                // Runs after RefreshFighters so that OwnedFighters holds the fetched roster.
                StartCoroutine(ScreenElementsManager.PopulateTournamentFighters(fighterGrid, fighterItem, Singleton<GymManager>.Instance.Gym.OwnedFighters, FighterSelectAction, FighterTickSelectAction, GetFighterElements));
                Singleton<PopupSystem>.Instance.HideLoadingAnimation();
            }, new UserFightersRequest(), (errorCode) =>
            {
                // On a failed request the popup is closed and the error is shown, and the grid
                // stays empty.
                Singleton<PopupSystem>.Instance.HideLoadingAnimation();
                OperationErrorHandler.SimpleMessageShowPopup(errorCode);
            });
        }
        else
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
            StartCoroutine(ScreenElementsManager.PopulateTournamentFighters(fighterGrid, fighterItem, Singleton<GymManager>.Instance.Gym.OwnedFighters, FighterSelectAction, FighterTickSelectAction, GetFighterElements));
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        }
    }

    /// <summary>
    /// Tells ScreenElementsManager that the spawned fighter elements are gone.
    /// </summary>
    void OnDestroy()
    {
        ScreenElementsManager.FightersDestroyed();
    }
}

/*
 * Lets the player pick a team of fighters for a tournament. Init builds a table whose tick handler
 * adds fighters to or removes them from selectedFighters. Training or resting fighters go to
 * collect or early-recover popups and are not added. TableUpdated rewrites the counter label after
 * every change. clickedFighter carries the last accepted fighter from the tick handler to
 * ConfirmEarlyRecover. OnFight joins the tournament only when the selection count equals
 * BaseConstants.Fight_Gym_MaxFighters exactly.
 */
using Assets.Scripts.User;
using Assets.Scripts.Helper;
using Common.Helpers;
using System.Collections.Generic;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse.Tournaments;
using UnityEngine;
using Obravel.Operations.CustomOperations;

public class SelectTournamentTeam : FighterSelect
{
    #region Private Members

    [SerializeField]
    private UILabel FightersSelected;

    private List<FighterInformationElements> fighterElements;
    private List<FighterInfo> selectedFighters = new List<FighterInfo>();
    private TournamentFighterTable fighterTable;

    private FighterInfo clickedFighter;

    #endregion Private Members

    #region Public Methods

    public override void Init()
    {
        RefreshScreen();
        fighterTable = NGUITools.AddChild(gameObject, FightersTablePrefab.gameObject).GetComponent<TournamentFighterTable>();
        fighterTable.Init(null, ClickFighter, ClickTickFighter, TableUpdated);
        fighterTable.HideRecruitButton();
    }

    
    /// <summary>
    /// Passed to the table as its update callback and also called after each tick or DeselectAll.
    /// With three fighters picked, the label reads "Selected fighters: 3/" followed by the max
    /// constant.
    /// </summary>
    private void TableUpdated()
    {
        FightersSelected.text = string.Format("Selected fighters: {0}/{1}", selectedFighters.Count, BaseConstants.Fight_Gym_MaxFighters);
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Game_Fighter.select);
    }

    public void ClickFighter(FighterInformationElements fighterItem)
    {
        NavigationBundlesHelper.OpenFighterInfoBundleScreens(fighterItem.FighterBase, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException if the table passes any element that is not a
    /// TournamentFighterInformation.
    /// </summary>
    private void ClickTickFighter(FighterInformationElements _fighterItem, bool isSelected)
    {
        TournamentFighterInformation fighterItem = (TournamentFighterInformation)_fighterItem;
        if (!isSelected)
        {
            // Remove leaves the list unchanged when the fighter was never added, for example a
            // training fighter whose tick led to a popup.
            selectedFighters.Remove(fighterItem.FighterBase);
        }
        else
        {
            // Up to seven fighters are accepted. A tick beyond that only toggles the label's
            // position tween as feedback.
            if (selectedFighters.Count < 7)
            {
                // Saved for every accepted tick so ConfirmEarlyRecover knows which fighter to
                // recover when the popup is confirmed.
                clickedFighter = fighterItem.FighterBase;
                if (fighterItem.FighterBase.IsTraining) // If the fighter is training
                {
                    // A finished training opens the collect flow; an unfinished one asks to pay
                    // the interrupt cost. Neither branch adds the fighter to selectedFighters.
                    if (Singleton<Assets.Scripts.Helper.TrainingHelper>.Instance.GetTimeToFinish(fighterItem.FighterBase.ID) <= 0) // If we have the rewards ready to collect
                    {
                        TrainingCollectingFunctions.ShowCompletedTraining(fighterItem.FighterBase.ID);
                    }
                    else
                    {
                        Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(
                            I2.Loc.ScriptLocalization.Screens_Popup.fighters_occupiedTraining,
                            ConfirmEarlyRecover,
                            null,
                            TrainingCollectingFunctions.CalculateFighterInterruptCost(
                                fighterItem.FighterBase.ID), false);
                    }

                }
                else if (fighterItem.FighterBase.IsResting)
                {
                    // Resting fighters are offered early recovery at the first entry of
                    // RestingHelper.CompleteFee().
                    Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(
                        I2.Loc.ScriptLocalization.Screens_Popup.fighters_recoverConfirm,
                        ConfirmEarlyRecover,
                        null,
                        Common.Helpers.RestingHelper.CompleteFee()[0], false);
                    
                }
                else
                {
                    selectedFighters.Add(fighterItem.FighterBase);
                }
            }
            else
            {
                FightersSelected.GetComponent<TweenPosition>().Toggle();
            }

        }
        // Runs on every path, including rejected ticks, so the label always matches the list.
        TableUpdated();
    }

    /// <summary>
    /// Only the list is cleared here; the table's tick visuals are not touched by this method.
    /// </summary>
    public void DeselectAll()
    {
        selectedFighters.Clear();
        TableUpdated();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Uses clickedFighter as it is at confirm time. The loading animation is hidden whether or not
    /// the recovery succeeded.
    /// </summary>
    void ConfirmEarlyRecover()
    {
        TrainingCollectingFunctions.EarlyRecoverFighter(clickedFighter, success =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        });
    }

    public void OnFight()
    {
        // An exact match is needed, so both fewer and more fighters than the max show the
        // not-enough popup.
        if (selectedFighters.Count == BaseConstants.Fight_Gym_MaxFighters)
        {
            List<long> fighterIDs = new List<long>();
            foreach (var fighter in selectedFighters)
            {
                // IDs are taken from fighterAdditionalDTO.Id, not from the fighter's ID property.
                fighterIDs.Add(fighter.fighterAdditionalDTO.Id);
            }

            CustomNetwork.Operations.JoinTournamentOp.SendRequest(
              (response) =>
              {
                  Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Tournament.Tournament_Joined);
              },
              new JoinTournamentRequest(fighterIDs, 4),
              (errorCode) => { OperationErrorHandler.SimpleMessageShowPopup(errorCode); });
        }
        else
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.figthers_notEnough);
        }
    }

    #endregion Private Methods
}

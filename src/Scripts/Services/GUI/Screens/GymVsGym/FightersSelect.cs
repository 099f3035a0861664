/*
 * Lets the user choose the fighters for a gym fight from the roster table. Owned fighters flagged
 * as gym fighters are preselected, and table tick callbacks add or remove fighters in a dictionary
 * keyed by fighter id. Fighters that are training or resting open an early-recovery popup instead
 * of being selected. OnFight continues only with exactly Fight_Gym_MaxFighters chosen, then opens
 * the opponent-found screen and saves the chosen ids to the gym data.
 */
using System.Collections.Generic;
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Common.Helpers;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using UnityEngine;

public class FightersSelect : FighterSelect {
    #region GET/SET

    [SerializeField] private UILabel FightersSelected;

    #endregion

    #region FIELDS

    /// <summary>
    /// Keyed by fighter id, so each fighter appears once. Adding an id that is already present
    /// would throw.
    /// </summary>
    private Dictionary<long, FighterInfo> selectedFighters = new Dictionary<long, FighterInfo>();
    private List<RosterFighterInformation> fighterElements;
    private int FightDuration;
    private FighterInfo clickedFighter;

    #endregion

    #region INITIALIZATION

    public void Init(int Duration) {

        foreach (var fi in Singleton<GymManager>.Instance.Gym.OwnedFighters) {
            if (fi.Value.fighterSimpleDTO.GVGFighter) {
                selectedFighters.Add(fi.Key, fi.Value);
            }

            RefreshScreen();
        }

        FightersTable = NGUITools.AddChild(gameObject, FightersTablePrefab.gameObject).GetComponent<FightersTable>();
        FightersTable.Init(null, ClickFighter, ClickTickFighter, MMAScreen_Type.NotReady, TableUpdated, true, true, TableUpdated);
        FightersTable.HideRecruitButton();
        FightDuration = Duration;
    }

    #endregion

    #region METHODS

    private void TableUpdated() {

        FightersSelected.text = string.Format("Selected fighters: {0}/{1}", selectedFighters.Count, BaseConstants.Fight_Gym_MaxFighters);

        foreach (var rfi in FightersTable.FighterElements) {
            var rosElement = (RosterFighterInformation) rfi.Value;

            // The second argument is true once seven fighters are selected, which matches the add
            // limit in ClickTickFighter.
            rosElement.SetSelected(selectedFighters.ContainsKey(rosElement.FighterBase.ID), selectedFighters.Count > 6);
        }
    }

    public override void RefreshScreen() {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Game_Fighter.select);
    }

    public void ClickFighter(FighterInformationElements fighterItem) {
        NavigationBundlesHelper.OpenFighterInfoBundleScreens(fighterItem.FighterBase, null, true, 10, null, true);
    }

    /// <summary>
    /// Unticking always removes the fighter. A tick adds it only while fewer than seven are
    /// selected. A fighter that is training with no time left has its training collected, a
    /// training or resting fighter gets a cost popup, and neither is added here. At the limit, the
    /// row plays its refusal feedback and the counter label shakes.
    /// </summary>
    private void ClickTickFighter(FighterInformationElements _fighterItem, bool isSelected) {
        RosterFighterInformation rosterItem = (RosterFighterInformation) _fighterItem;

        if (isSelected == false) {
            selectedFighters.Remove(rosterItem.FighterBase.ID);
        } else if (selectedFighters.Count < 7) {
            // Stored so that ConfirmEarlyRecover knows which fighter the popup was about. The
            // fighter is not selected when recovery succeeds.
            clickedFighter = rosterItem.FighterBase;

            if (rosterItem.FighterBase.IsTraining) {
                if (Assets.Scripts.Helper.TrainingHelper.Instance.GetTimeToFinish(rosterItem.FighterBase.ID) <= 0) {
                    TrainingCollectingFunctions.ShowCompletedTraining(rosterItem.FighterBase.ID);
                } else {
                    PopupSystem.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining,
                        ConfirmEarlyRecover,null,TrainingCollectingFunctions.CalculateFighterInterruptCost(rosterItem.FighterBase.ID), false);
                }
            } else if (rosterItem.FighterBase.IsResting) {
                PopupSystem.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_recoverConfirm, ConfirmEarlyRecover, null, Common.Helpers.RestingHelper.CompleteFee()[0], false);
            } else {
                selectedFighters.Add(rosterItem.FighterBase.ID, rosterItem.FighterBase);
            }
        } else {
            rosterItem.NoCanDo();
            FightersSelected.GetComponent<TweenPosition>().Toggle();
        }

        TableUpdated();
    }

    public void DeselectAll() {
        selectedFighters.Clear();
        TableUpdated();
    }

    private void ConfirmEarlyRecover() {
        TrainingCollectingFunctions.EarlyRecoverFighter(clickedFighter, (success) => {
            PopupSystem.Instance.HideLoadingAnimation();
        });
    }

    public void OnFight() {

        // The count must equal the maximum exactly, so fewer fighters are refused here.
        if (selectedFighters.Count == BaseConstants.Fight_Gym_MaxFighters) {
            SaveButtonsSelection();
            GymFightOpponentFound gmFortFound = (GymFightOpponentFound)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_Found, true, false);
            gmFortFound.Init(selectedFighters);
            SaveButtonsSelection();
        } else {
            PopupSystem.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.figthers_notEnough);
        }
    }

    /// <summary>
    /// The list is rebuilt from the current selection, and each long id is cast to int.
    /// </summary>
    private void SaveButtonsSelection() {
        Singleton<GymManager>.Instance.Gym.Player.GymData.LastSelectedFighters.Clear();
        foreach (var fi in selectedFighters) {
            Singleton<GymManager>.Instance.Gym.Player.GymData.LastSelectedFighters.Add((int) fi.Value.ID);
        }

    }

    #endregion
}

/*
 * Base screen for choosing a fighter. Init spawns a fighters table under the screen and routes its
 * clicks to ClickFighter. ClickFighter hands available fighters to the caller's callback or, for
 * busy ones, offers to finish training or rest early. The clicked fighter is kept in a field so
 * the confirmation callback acts on that same fighter, and the tick callback is only reached
 * through ClickTick.
 */
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using System;
using System.Collections.Generic;
using UnityEngine;
public class FighterSelect : MMAScreen
{
    [SerializeField]
    protected FightersTable FightersTablePrefab;
    protected FightersTable FightersTable;

    /// <summary>
    /// Last clicked fighter; ConfirmEarlyFinish reads it after the popup is confirmed.
    /// </summary>
    FighterInfo fighter;

    protected bool ignoreCD;
    protected bool showRecruit;

    protected System.Action<FighterInfo> FighterClickCallback;
    protected System.Action<FighterInfo, bool> FighterTickClickCallback;

    public virtual void Init(Dictionary<Int64, FighterInfo> fighters, System.Action<FighterInfo> fighterClickCallback,
        System.Action<FighterInfo, Boolean> fighterTickClickCallback, Boolean _ignoreCD, Boolean IsRecruit, Boolean isGymFighters, MMAScreen_Type navScreen)
    {
        // The flags are set before base.Init, so they are already in place for anything base.Init
        // triggers.
        ignoreCD = _ignoreCD;
        showRecruit = IsRecruit;
        base.Init();
        FighterClickCallback = fighterClickCallback;
        FighterTickClickCallback = fighterTickClickCallback;
        // Each Init call adds a new table child from the prefab.
        FightersTable = NGUITools.AddChild(this.gameObject, FightersTablePrefab.gameObject).GetComponent<FightersTable>();
        FightersTable.Init(fighters, ClickFighter, null, navScreen, null, IsRecruit, isGymFighters);
    }
    public void ClickFighter(FighterInformationElements fighterItem)
    {
        fighter = fighterItem.FighterBase;
        // Without a click callback, clicks do nothing.
        if (FighterClickCallback != null)
        {
            // ignoreCD lets busy fighters through to the callback. A training fighter with 0 or
            // less time left gets its completed training shown; otherwise both training and
            // resting fighters get a cost confirmation that leads to ConfirmEarlyFinish. Any other
            // unavailable fighter is ignored.
            if (fighter.IsAvailable() || ignoreCD)
            {
                FighterClickCallback(fighter);
            }
            else if (fighter.IsTraining)
            {
                if (Singleton<TrainingHelper>.Instance.GetTimeToFinish(fighter.ID) <= 0)
                    TrainingCollectingFunctions.ShowCompletedTraining(fighter.ID);
                else
                    Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(I2.Loc.ScriptLocalization.Screens_Popup.fighters_occupiedTraining, ConfirmEarlyFinish, null,
                    TrainingCollectingFunctions.CalculateFighterInterruptCost(fighter.ID));
            }
            else if (fighter.IsResting)
            {
                Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(I2.Loc.ScriptLocalization.Screens_Popup.fighters_recoverConfirm, ConfirmEarlyFinish, null,
                    Common.Helpers.RestingHelper.CompleteFee()[0]);
            }
        }
    }
    void ConfirmEarlyFinish()
    {
        TrainingCollectingFunctions.EarlyRecoverFighter(fighter, EarlyRecoverCallback);
    }
    /// <summary>
    /// The success flag is not read; only the loading animation is hidden.
    /// </summary>
    private void EarlyRecoverCallback(Boolean success)
    {
        Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
    }
    public override void RefreshScreen()
    {
        base.RefreshScreen();
        FightersTable.CheckFullRoster();
    }
    /// <summary>
    /// Forwards the tick state only when Init was given a tick callback.
    /// </summary>
    public void ClickTick(FighterInformationElements fighterItem, bool isSelected)
    {
        if (FighterTickClickCallback != null)
        {
            FighterTickClickCallback(fighterItem.FighterBase, isSelected);
        }
    }
    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        // Returning to the screen resets the table's scroll position and fighter statuses.
        FightersTable.ResetScroll();
        FightersTable.ResetStatuses();
    }
}

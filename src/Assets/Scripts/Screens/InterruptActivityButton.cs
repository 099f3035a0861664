/*
 * Redraws its two labels every second from the fighter's training and resting state, and on click
 * sends the matching request through TrainingCollectingFunctions. A finished training is collected
 * at once. An unfinished training or a resting ends only after the user confirms a popup showing
 * the fee. While a request is in flight, syncing freezes the labels and blocks clicks.
 */
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using I2.Loc;
using UnityEngine;

// Shows what an owned fighter is busy with and lets the player collect the training or pay to end the activity.
public class InterruptActivityButton : MonoBehaviour
{
    [SerializeField]
    private UILabel statusLabel;
    [SerializeField]
    private UILabel actionLabel;

    private FighterInfo fighter;
    private bool syncing;

    public void Init(FighterInfo fighter)
    {
        this.fighter = fighter;
        // The earlier repeat is cancelled, so calling Init again does not run Refresh twice a
        // second; the first refresh runs at once.
        CancelInvoke("Refresh");
        InvokeRepeating("Refresh", 0f, 1f);
    }

    private bool TrainingReady
    {
        // Zero or negative seconds left, meaning an overdue training, count as ready.
        get { return fighter.IsTraining && Singleton<TrainingHelper>.Instance.GetTimeToFinish(fighter.ID) <= 0; }
    }

    private void Refresh()
    {
        if (fighter == null || syncing)
            return;

        // An idle fighter hides both labels, and OnClick ignores him as well.
        bool busy = fighter.IsTraining || fighter.IsResting;
        statusLabel.gameObject.SetActive(busy);
        actionLabel.gameObject.SetActive(busy);
        if (!busy)
            return;

        if (TrainingReady)
        {
            statusLabel.text = ScriptLocalization.Screens_InterruptActivityButton.trainingReady;
            actionLabel.text = ScriptLocalization.Screens_InterruptActivityButton.collect;
        }
        else if (fighter.IsTraining)
        {
            statusLabel.text = ScriptLocalization.Screens_InterruptActivityButton.fighterTraining;
            actionLabel.text = ScriptLocalization.Screens_InterruptActivityButton.finishTraining;
        }
        else
        {
            statusLabel.text = ScriptLocalization.Screens_InterruptActivityButton.fighterResting;
            actionLabel.text = ScriptLocalization.Screens_InterruptActivityButton.recoverNow;
        }
    }

    public void OnClick()
    {
        if (fighter == null || syncing || !(fighter.IsTraining || fighter.IsResting))
            return;

        // A ready training is collected without a confirmation or a fee.
        if (TrainingReady)
        {
            SetSyncing();
            TrainingCollectingFunctions.ShowCompletedTraining(fighter.ID, OnDone);
            return;
        }

        string text = fighter.IsTraining ? ScriptLocalization.Screens_InterruptActivityButton.payToFinish
                                         : ScriptLocalization.Screens_InterruptActivityButton.payToRecover;
        // The training fee is priced from its seconds left, and the resting fee is the first item
        // of RestingHelper.CompleteFee.
        Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(text, () =>
        {
            SetSyncing();
            TrainingCollectingFunctions.EarlyRecoverFighter(fighter, OnDone);
        }, null, fighter.IsTraining ? TrainingCollectingFunctions.CalculateFighterInterruptCost(fighter.ID) : Common.Helpers.RestingHelper.CompleteFee()[0]);
    }

    private void SetSyncing()
    {
        syncing = true;
        actionLabel.text = ScriptLocalization.Screens_InterruptActivityButton.syncing;
    }

    private void OnDone(bool success)
    {
        // Both paths end here, with success or failure, so syncing is cleared and Refresh shows
        // the fighter's state after the request.
        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        syncing = false;
        Refresh();
    }
}

/*
 * Shows one tutorial step. SetData stores the step and its close callback, turns on the actions
 * blocker right away, and shows the message now or after the step's delay. ShowMessage can also
 * schedule OnClose after a hide delay. OnClose hides the popup and runs the stored callback at
 * most once. ShowMessage and OnClose are scheduled by their names as strings, so renaming either
 * method silently stops the scheduling.
 */
using System;
using UnityEngine;

// The tutorial's message of a step; its button (or a delay) closes it and continues the tutorial.
public class TutorialMessagePopup : MonoBehaviour
{
    [SerializeField]
    private GameObject messagePanel;
    [SerializeField]
    private UILabel messageLabel;
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private GameObject actionsBlocker;

    private TutorialStepData stepData;
    private Action onClose;

    public void SetData(TutorialStepData data, Action onClose = null)
    {
        // Drops a show or close still pending from the previous step, so it cannot fire with this
        // step's data.
        CancelInvoke();
        stepData = data;
        this.onClose = onClose;

        gameObject.SetActive(true);
        // The panel stays hidden until ShowMessage runs, while the blocker already applies during
        // the show delay.
        messagePanel.SetActive(false);
        actionsBlocker.SetActive(data.BlockActions);

        if (data.DelayBeforeShow > 0)
            Invoke("ShowMessage", data.DelayBeforeShow);
        else
            ShowMessage();
    }

    private void ShowMessage()
    {
        // In hidden mode no panel is shown, but a hide delay still schedules OnClose below.
        if (!stepData.HidenMode)
        {
            messagePanel.SetActive(true);
            messagePanel.transform.localPosition = stepData.MessagePosition;
            messageLabel.text = stepData.MessageText;
            continueButton.SetActive(stepData.UseButton);

            if (stepData.ShowAppearAnimation)
            {
                foreach (var tween in messagePanel.GetComponentsInChildren<UITweener>())
                {
                    // Rewinding first makes the animation replay from its start each time a step
                    // is shown.
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
        }

        // With no hide delay, the popup stays until OnClose is called, for example by the continue
        // button.
        if (stepData.DelayBeforeHide > 0)
            Invoke("OnClose", stepData.DelayBeforeHide);
    }

    // Continue button handler
    public void OnClose()
    {
        HidePopup();

        // The callback is cleared before it runs, so a second OnClose does nothing. A SetData
        // called from inside the callback keeps its new callback.
        Action callback = onClose;
        onClose = null;
        if (callback != null)
            callback();
    }

    public void HidePopup()
    {
        // Cancels a pending show or close so that neither can reopen or close the popup later.
        CancelInvoke();
        messagePanel.SetActive(false);
        actionsBlocker.SetActive(false);
    }
}

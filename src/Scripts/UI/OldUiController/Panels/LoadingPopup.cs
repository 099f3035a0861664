/*
 * Popup showing a text label and a reset loading wheel, with an action button shown only when a
 * callback is given; pressing that button hides the popup, then runs the callback.
 */
using UnityEngine;
using System;

public class LoadingPopup : PopupPanel
{
    [SerializeField]
    UILabel loadingLabel;
    [SerializeField]
    GameObject buttonAction;
    [SerializeField]
    GameObject loadingWheel;
    private float animationTime;
    private System.Action buttonActionDelegate;

    public void ShowLoadingAnimation(string text, System.Action buttonAction)
    {
        Show();
        buttonActionDelegate = buttonAction;
        this.buttonAction.SetActive(buttonAction != null);
        loadingLabel.text = text;
        Util.ResetTransform(loadingWheel.transform);
    }

    public void OnButtonPressed()
    {
        // Hiding first means a callback that calls ShowLoadingAnimation again leaves the popup
        // visible.
        Hide();
        if (buttonActionDelegate != null)
        {
            buttonActionDelegate();
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
    }
}

/*
 * Confirmation popup that asks for a displayed keyword to be typed before the confirm callback
 * runs. Show stores the keyword and formats it into the secure label; YesBtnClicked hides the
 * popup, compares the input with the keyword after lowercasing both, and either runs onYes or
 * shows a mismatch message. The input field is cleared afterwards in both cases.
 */
using UnityEngine;
using System;

public class SecureDeletePopup : PopupPanel
{
    [SerializeField]
    UILabel textLabel;
    [SerializeField]
    GameObject yesBtn;
    [SerializeField]
    GameObject noBtn;
    [SerializeField]
    GameObject okBtn;
    [SerializeField]
    UILabel secureLabel;
    [SerializeField]
    UIInput input;

    string secureString;

    System.Action onYes;
    System.Action onNo;

    public void Show(string text, System.Action onConfirm, System.Action onCancel, string _secureString)
    {
        Show();
        secureString = _secureString;
        secureLabel.text = string.Format(I2.Loc.ScriptLocalization.Screens_Popup.secureWord, secureString);
        textLabel.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(true);
        noBtn.gameObject.SetActive(true);
        okBtn.gameObject.SetActive(false);

        textLabel.text = text;
        onYes = onConfirm;
        onNo = onCancel;
    }

    /// <summary>
    /// Only hides; this popup stores no callback for the ok button.
    /// </summary>
    public void OkBtnClicked()
    {
        Hide();
    }

    public void YesBtnClicked()
    {
        Hide();
        // Lowercasing both sides lets e.g. 'Delete' match 'DELETE'; ToLower uses the current
        // culture.
        input.value = input.value.ToLower();
        secureString = secureString.ToLower();
        if (input.value.Equals(secureString))
        {
            input.label.text = string.Empty;
            input.value = string.Empty;
            input.GetComponent<UILabel>().text = string.Empty;
            if (onYes != null)
                onYes();
        }
        else
        {
            PopupSystem.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_noMatchKeyphrase, null);
        }
        input.value = string.Empty;
        input.GetComponent<UILabel>().text = string.Empty;
    }

    public void NoBtnClicked()
    {
        Hide();
        if (onNo != null)
            onNo();
    }
}

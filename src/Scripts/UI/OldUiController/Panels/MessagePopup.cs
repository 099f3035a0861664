/*
 * Confirmation popup with two layouts: a yes/no button pair whose captions read yes/no or
 * ok/cancel, and a single ok button. Each Show stores the callbacks that the click handlers run
 * after hiding the popup, except that a highlighted two-button popup stays open when 'no' is
 * pressed. ShowWithCost builds a currency price widget before calling the two-button Show, and
 * Hide destroys that widget and deactivates any tutorial highlight.
 */
using UnityEngine;
using System;
using Common.Types;

public class MessagePopup : PopupPanel
{
    [SerializeField]
    protected UILabel textLabel;
    [SerializeField]
    protected GameObject yesBtn;
    [SerializeField]
    protected GameObject noBtn;
    [SerializeField]
    protected GameObject okBtn;
    [SerializeField]
    protected GameObject priceAnchor;

    CurrencyPrice priceObject;

    protected System.Action onYes;
    protected System.Action onNo;
    protected System.Action onOk;

    /// <summary>
    /// Holds the highLight argument of the two-button Show; while it is true NoBtnClicked runs onNo
    /// without calling Hide.
    /// </summary>
    bool yesButtonHighlight; //фикс - чтобы по ТП кнопку 'нет' можно было нажать
    /// <summary>
    /// Created lazily by HighlightButton and re-aimed at each later button; HideHighlight only
    /// deactivates it.
    /// </summary>
    TutorialHighlight theHighlight;

    public void Show(string text, System.Action onConfirm, System.Action onCancel, bool highLight = false, bool yesNo = false)
    {
        Show();
        textLabel.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(true);
        noBtn.gameObject.SetActive(true);
        okBtn.gameObject.SetActive(false);

        yesBtn.GetComponentInChildren<UILabel>().text = yesNo?I2.Loc.ScriptLocalization.Screens_Popup.common_yes : I2.Loc.ScriptLocalization.Screens_Popup.common_ok;
        noBtn.GetComponentInChildren<UILabel>().text = yesNo ? I2.Loc.ScriptLocalization.Screens_Popup.common_no : I2.Loc.ScriptLocalization.Screens_Popup.common_cancel; 

        textLabel.text = text;
        onYes = onConfirm;
        onNo = onCancel;
        if (highLight)
        {
            HighlightButton(yesBtn);
        }

        yesButtonHighlight = highLight;
    }

    public void ShowWithCost(string text, System.Action onConfirm, System.Action onCancel, ItemIdCount cost, bool highlightButton)
    {
        int gold = 0, tokens = 0;
        // An ItemId of 1000 is passed on as the gold amount and 1001 as tokens; any other id
        // leaves both zero, so no price widget is created.
        switch (cost.ItemId)
        {
            case 1000:
                gold = cost.Count;
                break;
            case 1001:
                tokens = cost.Count;
                break;
        }
        if (gold > 0 || tokens > 0)
        {
            priceObject = ScreenElementsHelper.GetCurrencyPriceObject(gold, tokens, priceAnchor, UIstandardColors.Yellow(), false, 2f, UIWidget.Pivot.Center, true, false);
        }

        Show(text, onConfirm, onCancel, highlightButton);
    }

    void HighlightButton(GameObject theButton)
    {
        UIWidget highWidget = theButton.GetComponent<UIWidget>();
        if (theHighlight == null)
        {
            theHighlight = ScreenElementsHelper.GetWidgetHighlight(highWidget);
            theHighlight.Init(highWidget, 0, 0, 10);
        }
        else
        {
            theHighlight.gameObject.SetActive(true);
            theHighlight.Init(highWidget, 0, 0, 10);
        }
    }

    void HideHighlight()
    {
        if (theHighlight != null)
        {
            theHighlight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Single-button layout: only onOk is set here, so onYes and onNo keep whatever the last
    /// two-button Show stored.
    /// </summary>
    public void Show(string text, System.Action onConfirm, bool highLight)
    {
        Show();
        textLabel.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(false);
        noBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(true);


        textLabel.text = text;
        onOk = onConfirm;
        if (highLight)
        {
            HighlightButton(okBtn);
        }
    }

    public override void Hide()
    {
        HideHighlight();
        base.Hide();

        if (priceObject != null)
        {
            Destroy(priceObject.gameObject);
        }
    }

    public void OkBtnClicked()
    {
        Hide();
        if (onOk != null)
            onOk();
    }

    public void YesBtnClicked()
    {
        // Hide runs before the callback, so a callback that shows this popup again is not hidden
        // afterwards.
        Hide();
        if (onYes != null)
            onYes();
    }

    public void NoBtnClicked()
    {
        if (!yesButtonHighlight)
            Hide();
        if (onNo != null)
            onNo();
    }
}

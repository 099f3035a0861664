/*
 * Header panel with a top title bar and a bottom bar pinned to the screen edges, an optional gold
 * and token display, and a back handler. A back press runs the stored EventDelegate only when its
 * target is the current screen, then returns to the previous bundle screen; a flag can block both
 * back handling and closing.
 */
using UnityEngine;
public class SubTitleChange : NavigationPanel
{
    private EventDelegate BackEvent;
    [SerializeField] UILabel BottomInfo;
    [SerializeField] GameObject CurrencyPriceAnchor;
    [SerializeField]
    private float TopHeaderHeight;
    [SerializeField]
    private float BottomHeaderHeight;
    [SerializeField]
    private GameObject TopHeaderParent;
    [SerializeField]
    private GameObject BottomHeaderParent;

    CurrencyPrice CurrencyPriceItem;

    /// <summary>
    ///Блокирует реакцию BackButtonAction
    /// </summary>
    bool allowBackAction = true;

    public void Open(string title, bool shouldBackAnimate)
    {
        base.Open();
        Title.text = title;
        BottomInfo.text = string.Empty;
        // Each bar is centred half the UI height from the middle, minus half its own height, e.g.
        // UI height 1280 and a 100-high top bar give y 590, and a 100-high bottom bar gives y
        // -590.
        TopHeaderParent.transform.localPosition = new Vector3(0, (ScreensManager.Instance.GetUISizes().y / 2) - (TopHeaderHeight / 2), 0);
        BottomHeaderParent.transform.localPosition = new Vector3(0, -(ScreensManager.Instance.GetUISizes().y / 2) + (BottomHeaderHeight / 2), 0);
    }

    public void SetBackAction(EventDelegate backDelegate)
    {
        BackEvent = backDelegate;
    }

    public void Change(string subtitle, string bottomInfo = "")
    {
        Title.text = subtitle;
    }

    public void OnBackAction()
    {
        if (allowBackAction) //Обрабатывать ли нажатие кнопки назад
        {
            // The target check keeps a delegate set for an earlier screen from firing once another
            // screen is current.
            if (BackEvent != null && BackEvent.target == ScreensManager.Instance.CurrentScreen) //обработчик является родителем экрана
            {
                BackEvent.Execute();
            }
            ScreensManager.Instance.OpenPreviousBundleScreen(true);
        }
    }

    /// <summary>
    ///Показывает или прячит отображение золота и рубинов
    /// </summary>
    public void SetCurrencyVisibleState(bool visible)
    {
        if (visible)
        {
            // Built once from the user's gold and tokens at that moment and only toggled
            // afterwards, so it keeps showing the amounts from its creation.
            if (CurrencyPriceItem == null)
            {
                CurrencyPriceItem = ScreenElementsHelper.GetCurrencyPriceObject(
                    AccountState.User.Gold.Count,
                    AccountState.User.Tokens.Count,
                    CurrencyPriceAnchor,
                    Color.white,
                    true);
            }

            CurrencyPriceItem.gameObject.SetActive(true);
        }
        else if (CurrencyPriceItem != null)
        {
            CurrencyPriceItem.gameObject.SetActive(false);
        }
    }

    public void DisableBackAction()
    {
        allowBackAction = false;
    }

    public void ActivateBackAction()
    {
        allowBackAction = true;
    }

    public override void Close(bool destroy = true)
    {
        if (allowBackAction)
        {
            base.Close(destroy);
        }
    }

}

/*
 * Top header panel that switches between a close mode with title and cross, a title-less close
 * mode and a countdown mode with a timer. In normal play the cross opens the main screen or runs
 * the screen's custom action; during the tutorial it fires a one-shot close callback once that has
 * been enabled. Update eases the title back to unit scale, counts the timer down and fires
 * TimeEndCallback when it runs out, and outside timer mode maps Escape to back or cross.
 * SetBackButton shows the back button when a previous bundle screen exists, is not the main screen
 * and the mode is not timer.
 */
using Common.Types;
using System;
using UnityEngine;
using Obravel.Logger;

public class TitleWithCross : NavigationPanel
{
    [SerializeField] UIWidget timerPanel;
    /// <summary>
    /// Read by Update: in timerAction the countdown runs and Escape is ignored; in the other modes
    /// Escape is handled.
    /// </summary>
    CrossPanelMode currentMode;
    float timer;
    Action TimeEndCallback;
    [SerializeField] GameObject crossButton;
    [SerializeField] UISprite TitleDivider;
    [SerializeField] UISprite SemiDivider;
    [SerializeField] GameObject titleModeObject;
    [SerializeField] UILabel TimerLabel;
    [SerializeField]
    GameObject TimerPanel;
    [SerializeField]
    UISprite HeaderBackgroundSprite;
    [SerializeField]
    GameObject backButton;
    [SerializeField]
    Transform trainingBackButtonPos;
    [SerializeField]
    Transform standardBackButtonPos;
    [SerializeField]
    AnimatedButton readyButton;
    [SerializeField]
    GameObject CurrencyPriceAnchor;
    [SerializeField]
    GameObject DoubleCurrencyPriceAnchor;
    CurrencyPrice CurrencyPriceItem;


    /// <summary>
    /// Once set, later cross presses in the tutorial do nothing.
    /// </summary>
    private bool latch;

    [SerializeField]
    TweenScale tutorialTweenScale;
    [SerializeField]
    TweenScale tutorialReadyTweenScale;
    Action onTutorialClose;
    Action<Action> onClickReadyAction;

    /// <summary>
    /// Set by OnActivateTutorialClose; until then the cross does nothing during the tutorial.
    /// </summary>
    bool tutorialClose;

    public void OnCrossClose()
    {
        if (!TutorialManager.Instance.isTutorial) //обычный клик
        {
            if (ScreensManager.Instance.CurrentScreen.customCrossButtonAction == null) //кнопка перехода назад
            {
                ScreensManager.Instance.OpenMainScreen();
            }
            else
            {
                ScreensManager.Instance.CurrentScreen.customCrossButtonAction.Invoke(); //своя кнопка
            }
        }
        else //тутор. процесс
        {
            if (tutorialClose) //кнопка выхода - нажата
            {
                if (!latch)
                {
                    latch = true;
                    onTutorialClose(); //кнопка выхода -> триггер закрытия шага
                }
            }
        }
    }

    public void OnBackButton()
    {
        ScreensManager.Instance.OpenPreviousBundleScreen();
    }

    public override void Open()
    {
        // Places the panel so the header's top edge meets the top of the UI, e.g. UI height 1280
        // and a 120-high header give y 580.
        gameObject.transform.localPosition = new Vector3(0, (ScreensManager.Instance.GetUISizes().y / 2) - (HeaderBackgroundSprite.GetComponent<UIWidget>().height / 2f), 0);

        GetComponent<UIPanel>().SetAnchor(ScreensManager.Instance.UIRoot);
        // Open always resets to close mode, so callers switch to timer or title mode after
        // opening.
        SetCloseButtonMode();
        base.Open();
    }

    /// <summary>
    /// When false, InterruptTimer does nothing.
    /// </summary>
    bool allowReady = true;
    public void InterruptTimer()
    {
        if (allowReady)
        {
            // A tutorial hook receives the end callback and decides when to run it; otherwise the
            // countdown is cut short by running the callback directly.
            if (onClickReadyAction != null)
            {
                onClickReadyAction(TimeEndCallback);
            }
            else
            {
                Log.i("[TitleWithCross] InterruptTimer.");
                if (TimeEndCallback != null) { TimeEndCallback(); }
            }
        }
    }

    void SetCloseButtonMode()
    {
        currentMode = CrossPanelMode.close;
        TimerPanel.SetActive(false);
        crossButton.SetActive(true);
        titleModeObject.SetActive(true);
        if (CurrencyPriceItem != null)
            CurrencyPriceItem.gameObject.SetActive(false);
    }

    public void SetTimerActionMode(int TimerSeconds, Action timeEndCallback)
    {
        currentMode = CrossPanelMode.timerAction;
        timer = TimerSeconds;
        TimerPanel.gameObject.SetActive(true);
        // A negative TimerSeconds hides the timer widget; a value such as -1 still passes the
        // timer > -10 test in Update, so the callback fires on the first frame.
        timerPanel.gameObject.SetActive(TimerSeconds>=0);
        TimeEndCallback = timeEndCallback;
        crossButton.SetActive(false);
        // Back and cross are both hidden and Escape is ignored in this mode, so only the countdown
        // or InterruptTimer ends it.
        backButton.SetActive(false);
        titleModeObject.SetActive(true);
        if (CurrencyPriceItem!= null)
            CurrencyPriceItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Показывает/прячит отображение валюты юзера (в ТУТ - ещё и таймер)
    /// </summary>
    public void SetCurrencyState(bool show,bool doubleRow = false)
    {
        if (show)
        {
            if (CurrencyPriceItem == null)
            {
                // During the tutorial no widget is created, so showing only hides the timer panel;
                // doubleRow picks the anchor and layout only on first creation.
                if (!TutorialManager.Instance.isTutorial)
                    CurrencyPriceItem = ScreenElementsHelper.GetCurrencyPriceObject(
                        AccountState.User.Gold.Count,
                        AccountState.User.Tokens.Count,
                        doubleRow ? DoubleCurrencyPriceAnchor : CurrencyPriceAnchor,
                        Color.white,
                        true, 1f,UIWidget.Pivot.Right,false,doubleRow);
            }
            else
            {
                CurrencyPriceItem.gameObject.SetActive(true);
            }
            TimerPanel.SetActive(false);
        }
        else
        {
            if (CurrencyPriceItem != null)
                CurrencyPriceItem.gameObject.SetActive(false);
        }
    }

    public void AllowCross(bool allow)
    {
        crossButton.SetActive(allow);
    }

    public void SetNoTitleMode()
    {
        currentMode = CrossPanelMode.closeNoTitle;
        TimerPanel.SetActive(false);
        titleModeObject.SetActive(false);
        crossButton.SetActive(true);
        SetBackButton(); //v4
    }

    public void SetTitleMode(string titleText)
    {
        currentMode = CrossPanelMode.close;
        TimerPanel.SetActive(false);
        titleModeObject.SetActive(true);
        Title.text = titleText;
        crossButton.SetActive(true);
        SetBackButton(); //v4
    }



    public void OverrideBackButton(bool active)
    {
        backButton.SetActive(active);
    }

    /// <summary>
    /// Устанавливает состояние кнопки - назад
    /// </summary>
    void SetBackButton() 
    {
        MMABundleScreens prevBundleScreens = ScreensManager.Instance.PrevBundleScreens();

        if (prevBundleScreens == null || prevBundleScreens.CurrentScreen == null || 
            prevBundleScreens.CurrentScreen.ScreenType== MMAScreen_Type.Main || currentMode == CrossPanelMode.timerAction)
        {
            allowBack = false;
            backButton.SetActive(false);
        }
        else
        {
            allowBack = true;
            backButton.SetActive(true);
            backButton.transform.position = standardBackButtonPos.position;

        }
    }

    void Update()
    {
        if (Title.transform.localScale != Vector3.one)
        {
            // Eases toward unit scale by 3 times deltaTime per frame, e.g. at 60 fps a 1.1 scale
            // becomes about 1.095 after one frame, undoing the 0.1 bump from ChangeTitle.
            Title.transform.localScale = Vector3.Lerp(Title.transform.localScale, Vector3.one, Time.deltaTime * 3);
        }

        if (currentMode == CrossPanelMode.timerAction)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;

                // Shows minutes and seconds, e.g. 125.4 seconds left displays 02:05.
                TimerLabel.text = string.Format("{0:00}:{1:00}", Mathf.Floor(timer / 60), Mathf.Floor(timer) % 60);
            }
            else
            {
                if (timer > -10)
                {
                    if (TimeEndCallback != null)
                    {
                        TimeEndCallback();
                    }
                    // float.MinValue is below -10, so this branch is not entered again and the
                    // callback fires once.
                    timer = float.MinValue;
                }
                else
                {
                    if (timer == -11)
                    {
                        TimerLabel.text = "00";
                    }
                }
            }
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape is ignored while a loading animation shows; otherwise it acts as the back
            // button when allowBack is set, or as the cross.
            if (!PopupSystem.Instance.IsLoadingAnimationActive())
            {
                if (allowBack == true)
                    OnBackButton();
                else
                    OnCrossClose();
            }
        }
    }

    string lastTitle=string.Empty;

    public override void ChangeTitle(string title, Color? color = null)
    {
        titleModeObject.SetActive(true);
        // The effects replay only for a new title, or on every call while no title has been
        // recorded yet.
        if (lastTitle != title || lastTitle==string.Empty)
        {
            // The splash tween gets one color fading from alpha 1 to 0, so it flashes that color
            // and fades out; this is skipped during the tutorial.
            if (color.HasValue && !TutorialManager.Instance.isTutorial && splash!=null && 
                splash.GetComponent<TweenColor>() != null)
            {
                TweenColor a = splash.GetComponent<TweenColor>();
                a.from = color.Value;
                a.to = color.Value;
                a.from.a = 1;
                a.to.a = 0;//alpha
                a.ResetToBeginning();
                a.PlayForward();
            }

            {
                Title.gameObject.SetActive(true);
                Title.text = title;
                // Update eases this 0.1 bump back to one, giving a short pop on each new title.
                Title.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
                Title.GetComponent<TweenColor>().ResetToBeginning();
                Title.GetComponent<TweenColor>().PlayForward();
            }
        }

        SetBackButton(); //v4
        lastTitle = title;
    }

    public void OnActivateTutorialClose(Action closeAction)
    {
        onTutorialClose = closeAction;
        tutorialClose = true;
        ScreenElementsHelper.GetWidgetHighlight(crossButton.GetComponent<UIWidget>(), -40, -40);
    }

    TutorialHighlight readyHiLite;

    /// <summary>
    /// Stores the ready hook and toggles a lazily created highlight on the ready button; with
    /// _allowReady false and no highlight yet, none is created.
    /// </summary>
    public void AllowReadyButtonTutorial (bool _allowReady, Action<Action> onClickReady=null) 
    {
        onClickReadyAction = onClickReady;
        allowReady = _allowReady;
        if (readyHiLite != null)
        {
            if (_allowReady)
            {
                readyHiLite.gameObject.SetActive(true);
            }
            else
            {
                readyHiLite.gameObject.SetActive(false);
            }
        }
        else
        {
            if (_allowReady)
                readyHiLite = ScreenElementsHelper.GetWidgetHighlight(readyButton.GetComponent<UIWidget>(), 0, 0);
        }
    }

    bool allowBack = true;

    /// <summary>
    ///Блокирует реакцию BackButtonAction
    /// </summary>
    bool allowBackAction = true;

    public void DisableBackAction()
    {
        allowBackAction = false;
    }

    public void ActivateBackAction()
    {
        allowBackAction = true;
    }

    /// <summary>
    /// While back action is disabled, Close is ignored and the panel stays open.
    /// </summary>
    public override void Close(bool destroy = true)
    {
        if (allowBackAction)
        {
            base.Close(destroy);
        }
    }
}

/*
 * Navigation panel drawn over screens that animates its elements on open and close. Open activates
 * and initialises it, then plays those animations in reverse. Close plays them forward, and when
 * the longest one finishes, the panel is either destroyed or deactivated. NavigationPanelHelper
 * finds or opens the title and subtitle panels through the screens manager and passes text,
 * currency and timer settings to them.
 */
using System;
using UnityEngine;
using Obravel.Logger;
public class NavigationPanel : MonoBehaviour
{
    [SerializeField]
    private TweenPosition showAnimationTweener;

    [SerializeField]
    protected UILabel Title;

    [SerializeField]
    protected UISprite splash;


    public TweenPosition ShowAnimationTweener { get { return showAnimationTweener; } }

    private bool isInited;

    private bool shouldDestroy;

    

    public MMANavigationPanel_Type NavigationType { get; set; }



    [SerializeField]
    private TweenPosition hideAnimationTweener;

    [SerializeField]
    private TweenPosition[] dissappearPanelAnimations;

    public TweenPosition HideAnimationTweener { get { return hideAnimationTweener; } }

    private void Awake()
    {
        // Both tweeners start disabled so they do not play on their own when the object loads.
        showAnimationTweener.enabled = false;
        hideAnimationTweener.enabled = false;
    }

    /// <summary>
    /// is this panel going to be closed or hide
    /// </summary>
    private bool isClosedTween;
    private void PlayElementsAnimations(bool isClosed)
    {
        this.isClosedTween = isClosed;
        if (dissappearPanelAnimations == null || dissappearPanelAnimations.Length == 0)
        {
            // With no animations, the finish step runs at once, so Close still destroys or hides
            // the panel.
            HideElementsFinished();
        }
        else
        {
            foreach (var animation in dissappearPanelAnimations)
            {
                animation.enabled = true;
                animation.ResetToBeginning();

                if (isClosed)
                {
                    animation.PlayForward();
                }
                else
                {
                    animation.PlayReverse();
                }
            }
        }
    }


	public virtual void Open()
	{
		this.gameObject.SetActive(true);
		Init();
		PlayElementsAnimations(false);
	}



	private bool isDead;

    public virtual void Init()
    {
        if (isInited)
        {
            return;
        }
        isInited = true;
        var panel = GetComponent<UIPanel>();
        // Runs once; depth 1000 places this panel above panels with lower depth.
        panel.depth = 1000;

        SetElementsFinishedCallback();
    }

    private void SetElementsFinishedCallback()
    {
        // Only the longest animation gets the finish callback, so hiding waits for all of them.
        // Ties keep the first: durations 0.3, 0.5 and 0.5 pick index 1. If Init never ran and
        // animations exist, Close never reaches the finish step.
        float maxTimeAnimation = -1;
        int maxTimeAnimationIndex = -1;
        if (dissappearPanelAnimations != null)
        {
            for (int i = 0; i < dissappearPanelAnimations.Length; i++)
            {
                if (dissappearPanelAnimations[i].duration > maxTimeAnimation)
                {
                    maxTimeAnimation = dissappearPanelAnimations[i].duration;
                    maxTimeAnimationIndex = i;
                }
            }
        }

        if (maxTimeAnimationIndex >= 0)
        {
            dissappearPanelAnimations[maxTimeAnimationIndex].SetOnFinished(new EventDelegate.Callback(HideElementsFinished));
        }
    }

    public void SetDepth(int value)
    {
        var thePanel = GetComponent<UIPanel>();
        thePanel.depth = value;
    }

    public virtual void Close(bool destroy = true)
    {
        shouldDestroy = destroy;
        
        PlayElementsAnimations(true);
    }

    private void HideElementsFinished()
    {
        // Opening also ends its animations here, but only a closing run acts.
        if (isClosedTween)
        {
            if (shouldDestroy)
            {
                // isDead stops a second Destroy if the finish step runs again before the object is
                // gone; that case is only logged.
                if (!isDead)
                {
                    Destroy(this.gameObject);
                    isDead = true;
                }
                else
                {
                    Obravel.Logger.Log.e("[NavigationPanel] Trying to destroy panel while it's destroyed");
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public virtual void ChangeTitle(string title, Color? color = null)
    {

    }
}

public class NavigationPanelHelper
{
    /// <summary>
    /// Does nothing when no subtitle panel is open; unlike the cross title, it is not created.
    /// </summary>
    public static void ChangeSubtitlePanelText(string theText)
    {
        var panel = Singleton<ScreensManager>.Instance.GetNavigationPanel(MMANavigationPanel_Type.SubtitleChange);

        if (panel != null)
        {
            ((SubTitleChange)panel).Change(theText, "");
        }
    }

    public static void ChangeCrossPanelTitle(string theText, bool showCurrency = false, Color? color = null)
    {
        var panel = Singleton<ScreensManager>.Instance.GetNavigationPanel(MMANavigationPanel_Type.TitleWithCross);

        // A missing title panel is opened first, and the title is then set on it.
        if (panel == null)
        {
            panel = Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, false);
        }

        if (panel != null)
        {
            var theTitle = (TitleWithCross)panel;
            if (theTitle == null)
            {
                return;
            }

            // Null or empty text switches to no-title mode instead of setting an empty title. The
            // currency state is applied either way.
            if (string.IsNullOrEmpty(theText))
            {
                theTitle.SetNoTitleMode();
            }
            else
            {
                theTitle.ChangeTitle(theText, color);
            }

            theTitle.SetCurrencyState(showCurrency, false);
        }
    }

    /// <summary>
    /// Uses the same find-or-open step as ChangeCrossPanelTitle, then passes the delay and callback
    /// to the title panel.
    /// </summary>
    public static void SetTimerActionMode(int timeBeforeFight, Action callback)
    {
        var panelTWC = (TitleWithCross)Singleton<ScreensManager>.Instance.GetNavigationPanel(MMANavigationPanel_Type.TitleWithCross);

        if (panelTWC == null)
        {
            panelTWC = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, false);
        }

        if (panelTWC != null)
        {
            panelTWC.SetTimerActionMode(timeBeforeFight, callback);
        }
    }

    public static void SubtitleSetCurrencyPanel(bool showCurrency)
    {
        var panel = Singleton<ScreensManager>.Instance.GetNavigationPanel(MMANavigationPanel_Type.SubtitleChange);

        if (panel != null)
        {
            ((SubTitleChange)panel).SetCurrencyVisibleState(showCurrency);
        }
    }
}

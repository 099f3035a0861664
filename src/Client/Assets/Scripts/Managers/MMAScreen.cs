/*
 * Base behaviour for a UI screen that a screens manager opens, returns to and closes within a
 * bundle. Open and ReturnTo activate the object, mark it open, raise OnScreenOpened and call the
 * RefreshScreen hook. Close runs DoneHiding, clears the open flag and raises OnScreenClosed, and
 * the callbacks given to SetBundle are told when the screen opens and when it is done hiding. For
 * navigation, NavigationScreenElement children are grouped by the screen they lead to.
 * ShowNavigation places a TutorialHighlight on each element for the target screen, and
 * HideNavigations destroys them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MMAScreen : MonoBehaviour
{
    [HideInInspector]
    public MMAScreen_Type ScreenType;
    protected ScreensManager mmaManager { get { return Singleton<ScreensManager>.Instance; } }

    #region Screen events
    public delegate void ScreenDelegate(MMAScreen theScreen);

    public event ScreenDelegate OnScreenClosed;
    public event ScreenDelegate OnScreenOpened;
    #endregion Screen events

    public delegate void ButtonAction();

    #region Navigation


    public virtual bool IsNavCompleted { get; protected set; }

    protected bool isAlive = true;
    protected bool isOpen;
    protected bool isInited;
    protected bool iconsLoaded = false;
    private UnityEngine.Texture2D[] loadedIcons;
    public System.Action customCrossButtonAction = null;
    [HideInInspector]
    public int ScreenN = -1;
    protected Dictionary<UIWidget, TutorialHighlight> NavigationHighlights = new Dictionary<UIWidget, TutorialHighlight>();
    private Dictionary<MMAScreen_Type, List<NavigationScreenElement>> navigationElements = null;
    protected short[] NavItemIDS;
    protected Common.Enums.QuestAction QuestAction;
    protected MMAScreen_Type NavNextScreen;

    private Dictionary<MMAScreen_Type, List<NavigationScreenElement>> NavigationElements
    {
        get
        {
            if (this.navigationElements == null)
            {
                // The field is assigned before UpdateNavElements runs because that method reads
                // this property again, and the nested read then gets the new dictionary instead of
                // re-entering this branch.
                this.navigationElements = new Dictionary<MMAScreen_Type, List<NavigationScreenElement>>();
                UpdateNavElements(false);
            }
            return navigationElements;
        }
    }

    protected UnityEngine.Texture2D[] LoadedIcons
    {
        get
        {
            // Before icons are loaded, an empty array is stored and returned, so callers get zero
            // items rather than null. The warning appears only on the first such read, since the
            // empty array then stays.
            if (this.loadedIcons == null)
            {
                this.loadedIcons = new UnityEngine.Texture2D[0];
                Obravel.Logger.Log.w("Icons not loaded yet!");
            }
            return this.loadedIcons;
        }
    }
    #endregion Navigation

    #region Bundle
    [SerializeField]
    private TweenPosition showAnimationTweener;
    private Action<MMAScreen> OnBundleDoneHiding, OnBundleOpen;

    public MMABundleScreens BundleScreens { get { return this.bundleScreens; } }
    private MMABundleScreens bundleScreens;

    [SerializeField]
    private TweenPosition hideAnimationTweener;

    public TweenPosition ShowAnimationTweener
    {
        get { return this.showAnimationTweener; }
        set { this.showAnimationTweener=value; }
    }

    public TweenPosition HideAnimationTweener
    {
        get { return this.hideAnimationTweener; }
        set { this.hideAnimationTweener=value; }
    }

    public UIScrollView[] ScreenScrolls
    {
        get
        {
            // Children are searched once and cached, so scroll views added under the screen later
            // are not in the array.
            if (screenScrolls == null)
            {
                screenScrolls = GetComponentsInChildren<UIScrollView>();
            }
            return screenScrolls;
        }
    }
    private UIScrollView[] screenScrolls;

    /// <summary>
    /// The Open callback is invoked from Open before the screen is marked open, and DoneHiding from
    /// DoneHiding after the object is deactivated.
    /// </summary>
    public void SetBundle(MMABundleScreens bundleScreens, Action<MMAScreen> Open, Action<MMAScreen> DoneHiding)
    {
        this.bundleScreens = bundleScreens;
        this.OnBundleDoneHiding = DoneHiding;
        this.OnBundleOpen = Open;
    }

    public virtual void Init()
    {
        isInited = true;
    }
    #endregion Bundle

    /// <summary>
    /// The order is: activate, notify the bundle, mark open, refresh, raise OnScreenOpened, then
    /// start the show tween. Any exception is caught and only logged, so the steps after the
    /// failing one do not run.
    /// </summary>
    public virtual void Open(bool shouldAnimate)
    {
        try
        {
            if (this.gameObject != null)
            {
                gameObject.SetActive(true);

            }

            if(OnBundleOpen!=null)
            {
                OnBundleOpen(this);
            }
            isOpen = true;

            RefreshScreen();

            if (OnScreenOpened != null)
            {
                OnScreenOpened(this);
            }

            if (shouldAnimate && ShowAnimationTweener != null)
            {
                ShowAnimationTweener.PlayForward();
            }
        }
        catch
        {
            Obravel.Logger.Log.w("[MMAScreen] open exeption");
        }

    }

    /// <summary>
    /// Does nothing if already open. Otherwise it raises OnScreenOpened before refreshing, the
    /// reverse of Open, and plays the hide tween backwards to bring the screen back. Unlike Open,
    /// it skips the bundle's open callback.
    /// </summary>
    public virtual void ReturnTo(bool shouldAnimate = true)
    {
        if (isOpen)
        {
            return;
        }
        this.gameObject.SetActive(true);



        isOpen = true;

        if (OnScreenOpened != null)
        {
            OnScreenOpened(this);
        }

        if (shouldAnimate && HideAnimationTweener != null)
        {

            HideAnimationTweener.PlayReverse();
        }

        RefreshScreen();
    }

    public virtual void CullShow()
    {
        NGUITools.SetActive(this.gameObject, true);
    }

    public virtual void CullHide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public virtual void Close()
    {
        // DoneHiding runs first, so the object is inactive and the bundle notified before
        // OnScreenClosed handlers run.
        DoneHiding();
        isOpen = false;
        if (OnScreenClosed != null)
        {
            OnScreenClosed(this);
        }
    }

    public virtual void SlideDone() { }

    protected virtual void DoneHiding()
    {
        if (HideAnimationTweener != null)
        {
            // Detaches this method from the hide tween's finish callbacks, so a later play of that
            // tween does not hide the screen again.
            HideAnimationTweener.RemoveOnFinished(new EventDelegate(this.DoneHiding));
        }
        try
        {
            
            if (this.gameObject != null)
            {
                this.gameObject.SetActive(false);
            }
        }
        catch
        {

        }
        if(OnBundleDoneHiding!=null)
        {
            OnBundleDoneHiding(this);
        }
        
    }

    public virtual void OnBack()
    {
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    }


	public virtual void RefreshScreen()
	{
	}

	public virtual void OnResoursesLoaded()
	{
	}
    #region Navigation

    public bool ShowingNavigation
    { get; protected set; }

    /// <summary>
    /// The target, quest action and ids are recorded even when no highlight is drawn. Highlights go
    /// only on elements whose ScreenNavigateTo equals nextScreenType, each at its HighlightOffset
    /// and with its UIPanel removed.
    /// </summary>
    public virtual void ShowNavigation(MMAScreen_Type nextScreenType, Common.Enums.QuestAction questAction, short[] ids, bool shouldHighlight = true)
    {
        NavNextScreen = nextScreenType;
        QuestAction = questAction;
        NavItemIDS = ids;

        ShowingNavigation = true;

        if (shouldHighlight && NavigationElements.ContainsKey(nextScreenType) 
            && NavigationElements[nextScreenType] != null)
        {
            for (int i = 0; i < NavigationElements[nextScreenType].Count; i++)
            {
                AddNavigationHighlight(NavigationElements[nextScreenType][i].GetComponent<UIWidget>(),
                    NavigationElements[nextScreenType][i].HighlightOffset, true);
            }
        }
    }

    public virtual void HideNavigations(bool stopShowing)
    {
        // Entries are removed one at a time from the end rather than in a foreach, since removing
        // while enumerating a dictionary would throw.
        while (NavigationHighlights.Count > 0)
        {
            if (NavigationHighlights.Last().Value != null)
            {
                if (NavigationHighlights.Last().Value.gameObject != null)
                {
                    Destroy(NavigationHighlights.Last().Value.gameObject);
                }
            }
            NavigationHighlights.Remove(NavigationHighlights.Last().Key);
        }

        // With stopShowing false, the highlights are gone but ShowingNavigation stays true.
        if (stopShowing)
        {
            this.ShowingNavigation = false;
        }
    }

    protected virtual GameObject GetNavNextScreenObject()
    {
        return null;
    }

    public bool CheckNavigationLegit()
    {
        var nextScreenObject = GetNavNextScreenObject();

        // Returns false only when the next-screen object exists, has a UIWidget, and that widget
        // has no highlight. Any missing piece yields true.
        if (GetNavNextScreenObject() != null
            && nextScreenObject.GetComponent<UIWidget>() != null
            && !NavigationHighlights.ContainsKey(nextScreenObject.GetComponent<UIWidget>()))
        {
            return false;
        }
        return true;
    }

    protected TutorialHighlight AddNavigationHighlight(UIWidget widget, bool removePanel = false)
    {
        return AddNavigationHighlight(widget, Vector2.zero, removePanel);
    }

    protected TutorialHighlight AddNavigationHighlight(UIWidget widget, Vector2 offset, bool removePanel = false)
    {

        // A null widget adds nothing and returns null. A widget that is already highlighted
        // returns its existing highlight and ignores the new offset.
        if (widget != null)
        {
            if (NavigationHighlights.ContainsKey(widget))
            {
                return NavigationHighlights[widget];
            }

            // Offsets are rounded by adding 0.5 and truncating: 2.6 becomes 3, and 2.4 becomes 2.
            var highlight = ScreenElementsHelper.GetWidgetHighlight(widget, (int)(offset.x + .5f), (int)(offset.y + .5f));
            if (removePanel && highlight.GetComponent<UIPanel>() != null)
            {
                Destroy(highlight.GetComponent<UIPanel>());
            }

            NavigationHighlights.Add(widget, highlight);
            return highlight;
        }
        return null;
    }

    /// <summary>
    /// Elements are keyed by ScreenNavigateTo. With checkDuplicates false, an element already
    /// listed is appended again on a repeated call.
    /// </summary>
    public void UpdateNavElements(bool checkDuplicates = false)
    {
        var components = GetComponentsInChildren<NavigationScreenElement>();

        if (components != null)
        {
            foreach (var nav in components)
            {
                if (NavigationElements.ContainsKey(nav.ScreenNavigateTo))
                {
                    bool shouldAddNav = true;
                    if (checkDuplicates && NavigationElements[nav.ScreenNavigateTo].Contains(nav))
                    {
                        shouldAddNav = false;
                    }

                    if (shouldAddNav)
                    {
                        NavigationElements[nav.ScreenNavigateTo].Add(nav);
                    }
                }
                else
                {
                    var os = new List<NavigationScreenElement>();
                    os.Add(nav);

                    NavigationElements.Add(nav.ScreenNavigateTo, os);
                }
            }
        }

    }

    /// <summary>
    /// Joins the screen type name and the quest action name with no separator.
    /// </summary>
    public string GetNavigationSaveHash()
    {
        return ScreenType.ToString() + QuestAction;
    }

    protected virtual void OnDestroy()
    {
        isAlive = false;
    }

    #endregion Navigation
}

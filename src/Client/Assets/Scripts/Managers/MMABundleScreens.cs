using System;
using System.Collections.Generic;
using UnityEngine;

// <summary>
// A bundle of screens laid side by side that the user swipes between.
// Each screen is instantiated from the prefab GUI/Screens/{screen type}.
// </summary>
public class MMABundleScreens : MonoBehaviour
{
    private const string ScreensResourcePrefix = "GUI/Screens/";

    [SerializeField]
    private UIScrollView screensScrollView;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private float swipeThreshold = 0.2f;

    private List<MMAScreen> screensAll = new List<MMAScreen>();
    private HashSet<MMAScreen> initedScreens = new HashSet<MMAScreen>();
    private Action<MMAScreen> initCallback;
    private int currentIndex = -1;
    private Vector2 touchStart;
    private bool dragging;

    #region Events
    public event MMAScreen.ScreenDelegate OnScreenClosed;
    public event MMAScreen.ScreenDelegate OnScreenOpened;
    #endregion Events

    #region Properties
    public List<MMAScreen> ScreensAll { get { return screensAll; } }

    public MMAScreen CurrentScreen
    {
        get
        {
            if (currentIndex >= 0 && currentIndex < screensAll.Count)
                return screensAll[currentIndex];
            return null;
        }
    }

    public GameObject Background { get { return background; } }

    public UIScrollView ScreensScrollView { get { return screensScrollView; } }

    private GameObject ScreensParent { get { return screensScrollView != null ? screensScrollView.gameObject : gameObject; } }

    private float ScreenWidth { get { return Singleton<ScreensManager>.Instance.GetUISizes().x; } }
    #endregion Properties

    public void Init(string bundleName, bool _bg)
    {
        name = bundleName;
        if (background != null)
            background.SetActive(_bg);
    }

    // Instantiates the screens of the bundle and returns the first one
    public MMAScreen AddBundleScreens(MMAScreen_Type[] screenTypes, bool shouldOpen, bool shouldAnimate, bool initAllScreens, Action<MMAScreen> initCallback)
    {
        this.initCallback = initCallback;
        for (int i = 0; i < screenTypes.Length; i++)
        {
            var prefab = Resources.Load<GameObject>(ScreensResourcePrefix + screenTypes[i]);
            if (prefab == null)
            {
                Obravel.Logger.Log.e("[MMABundleScreens] Can't load screen - {0}", screenTypes[i]);
                continue;
            }

            MMAScreen screen = NGUITools.AddChild(ScreensParent, prefab).GetComponent<MMAScreen>();
            screen.ScreenType = screenTypes[i];
            screen.ScreenN = screensAll.Count;
            screen.transform.localPosition = new Vector3(screen.ScreenN * ScreenWidth, 0f, 0f);
            screen.SetBundle(this, ScreenOpened, null);
            screen.OnScreenOpened += ScreenOpenedEvent;
            screen.OnScreenClosed += ScreenClosedEvent;
            screensAll.Add(screen);

            if (initAllScreens)
                InitScreen(screen);
        }

        if (screensAll.Count == 0)
            return null;

        currentIndex = 0;
        InitScreen(screensAll[0]);
        for (int i = 1; i < screensAll.Count; i++)
            screensAll[i].CullHide();

        if (shouldOpen)
            screensAll[0].Open(shouldAnimate);

        return screensAll[0];
    }

    // Closes the screens of the bundle; the bundle stays to be returned to unless destroyed
    public void CloseAllScreens(bool shouldDestroy)
    {
        if (CurrentScreen != null)
            CurrentScreen.Close();

        if (shouldDestroy)
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }

    // Closes the current screen when leaving the bundle; removeCurrent destroys the bundle
    public void CloseOnReturn(bool removeCurrent)
    {
        CloseAllScreens(removeCurrent);
    }

    public void ReturnTo()
    {
        gameObject.SetActive(true);
        if (CurrentScreen != null)
            CurrentScreen.ReturnTo();
    }

    #region Swiping
    public void OnTouchBegin(Vector2 position)
    {
        if (screensAll.Count < 2 || CurrentScreen == null || (screensScrollView != null && !screensScrollView.enabled))
            return;

        dragging = true;
        touchStart = position;
        for (int i = currentIndex - 1; i <= currentIndex + 1; i += 2)
        {
            if (i >= 0 && i < screensAll.Count)
            {
                InitScreen(screensAll[i]);
                screensAll[i].CullShow();
            }
        }
    }

    public void OnTouchMove(Vector2 position)
    {
        if (!dragging)
            return;

        SetOffset(-currentIndex * ScreenWidth + position.x - touchStart.x);
    }

    public void OnTouchEnd(Vector2 position)
    {
        if (!dragging)
            return;

        dragging = false;
        float delta = position.x - touchStart.x;
        int next = currentIndex;
        if (delta < -swipeThreshold * ScreenWidth && currentIndex < screensAll.Count - 1)
            next++;
        else if (delta > swipeThreshold * ScreenWidth && currentIndex > 0)
            next--;

        SwipeTo(next);
    }

    private void SwipeTo(int index)
    {
        SetOffset(-index * ScreenWidth);

        if (index != currentIndex)
        {
            MMAScreen previous = CurrentScreen;
            currentIndex = index;
            previous.Close();
            CurrentScreen.Open(false);
        }

        for (int i = 0; i < screensAll.Count; i++)
        {
            if (i != currentIndex)
                screensAll[i].CullHide();
            screensAll[i].SlideDone();
        }
    }

    private void SetOffset(float x)
    {
        Vector3 position = ScreensParent.transform.localPosition;
        ScreensParent.transform.localPosition = new Vector3(x, position.y, position.z);
    }
    #endregion Swiping

    private void InitScreen(MMAScreen screen)
    {
        if (initedScreens.Contains(screen))
            return;

        initedScreens.Add(screen);
        screen.Init();
        if (initCallback != null)
            initCallback(screen);
    }

    private void ScreenOpened(MMAScreen screen)
    {
        int index = screensAll.IndexOf(screen);
        if (index >= 0)
            currentIndex = index;
    }

    private void ScreenOpenedEvent(MMAScreen screen)
    {
        if (OnScreenOpened != null)
            OnScreenOpened(screen);
    }

    private void ScreenClosedEvent(MMAScreen screen)
    {
        if (OnScreenClosed != null)
            OnScreenClosed(screen);
    }
}

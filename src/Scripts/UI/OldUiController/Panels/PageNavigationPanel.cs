/*
 * Shows one indicator sprite per navigation screen type and hosts those screens in a grid that
 * slides with a horizontal drag. Show rebuilds the indicators and restarts the hosted list with
 * the current screen; StartSwipe fetches the next screen through ScreensManager once the last
 * hosted one is reached and activates the neighbours, and UpdateSwipe moves the grid by each touch
 * delta. CurrentWindow is used as an index into both ControlScreens and NavigationScreens.
 */
using System.Collections.Generic;
using UnityEngine;
using Obravel.Logger;
public class PageNavigationPanel : NavigationPanel
{

    /// <summary>
    /// Show calls Init on first use, so both lists exist before anything touches them.
    /// </summary>
    bool IsInited;
    protected int CurrentWindow;

    /// <summary>
    /// Происходит при смене окна
    /// </summary>
    public System.Action<int> OnWindowChanged;

    #region Input

    /// <summary>
    /// StartTouchPosition serves the direction test in EndSwipe; LastTouchPosition gives
    /// UpdateSwipe its per-call delta.
    /// </summary>
    Vector2 StartTouchPosition;
    Vector2 LastTouchPosition;
    public bool СanSwiped = true;
    #endregion




    #region WindowsIndicators

    [SerializeField]
    UIGrid WindowsIndicatorsGrid;
    [SerializeField]
    GameObject WindowsGrid;
    [SerializeField]
    GridItem IndicatorPrefab;
    List<UISprite> Indicators;

    #endregion

    #region Screens

    private List<MMAScreen> ControlScreens;
    List<MMAScreen_Type> NavigationScreens;

    #endregion

    public virtual void Show(List<MMAScreen_Type> navigationScreens)
    {
        if (!IsInited) { Init(); }; //Инициализация
        //обновление активных входных скринов для индикаторов
        while (Indicators.Count > 0)
        {
            GameObject.DestroyImmediate(Indicators[Indicators.Count - 1].gameObject);
            Indicators.RemoveAt(Indicators.Count - 1);
        }
        //создаём количество индикаторов
        for (int i = 0; i < navigationScreens.Count; i++)
        {
            GameObject newIndicator = NGUITools.AddChild(WindowsIndicatorsGrid.gameObject, IndicatorPrefab.gameObject);
            Indicators.Add(newIndicator.GetComponent<UISprite>());
        }
        ResetIndicators(); //перестраиваем грид
        NavigationScreens = navigationScreens;


        //включение
        gameObject.SetActive(true);
        WindowsIndicatorsGrid.enabled=true;

        // The current screen becomes the only hosted screen, at index 0.
        ControlScreens.Clear();
        AddScreen(ScreensManager.Instance.CurrentScreen); //текущие
    }

    void AddScreen(MMAScreen screen)
    {
        ControlScreens.Add(screen);
        // worldPositionStays false plus unit scale puts the screen into the grid's local layout.
        screen.transform.SetParent(WindowsGrid.transform, false);
        screen.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public override void Init()
    {
        IsInited = true;
        Indicators = new List<UISprite>();
        ControlScreens = new List<MMAScreen>();
        // Cell size is item size plus padding, e.g. ItemWidth 20 and Pading 4 give 24-unit
        // columns.
        WindowsIndicatorsGrid.cellWidth = IndicatorPrefab.ItemWidth + IndicatorPrefab.Pading;
        WindowsIndicatorsGrid.cellHeight = IndicatorPrefab.ItemHeight + IndicatorPrefab.Pading;
    }

    /// <summary>
    /// Возвращает требуемое окно по сравнению с текущим
    /// </summary>
    MMAScreen GetScreen(int windowCount)
    {
        // For example, with three screen types index 3 returns null without opening anything.
        if (windowCount > NavigationScreens.Count - 1) { return null; } //окно выходит за пределы колекции окон

        MMAScreen requiredScreen = ScreensManager.Instance.OpenNextScreen(NavigationScreens[windowCount], true);
        if (requiredScreen != null && !ControlScreens.Contains(requiredScreen)) { AddScreen(requiredScreen); } //не добавлять дубликаты

        return requiredScreen;
    }

    public void StartSwipe(Vector2 touchPosition)
    {
        LastTouchPosition = StartTouchPosition = touchPosition;

        // The next screen is requested only once CurrentWindow reaches the end of ControlScreens;
        // pages already hosted are reused.
        if (CurrentWindow >= ControlScreens.Count-1)
        {
            MMAScreen nextScreen = GetScreen(CurrentWindow + 1);
            if (nextScreen != null) { nextScreen.gameObject.SetActive(true); }
        }

        // Current and previous pages are switched on so content exists on both sides of the drag.
        ControlScreens[CurrentWindow].gameObject.SetActive(true);

        if (CurrentWindow > 0) { ControlScreens[CurrentWindow - 1].gameObject.SetActive(true); }
    }

    public void EndSwipe(Vector2 touchPosition)
    {
        // A negative x delta is a leftward drag, logged as moving forward; it stops at the last
        // screen type, and a backward drag stops at the first page.
        if (touchPosition.x - StartTouchPosition.x < 0)
        {
            if (CurrentWindow >= NavigationScreens.Count-1)
            {
                Log.w("can't right swipe");
                return;
            }
            else
            {
                Log.w("right swipe");
            }
        }
        else
        {
            if (CurrentWindow == 0)
            {
                Log.w("can't left swipe");
                return;
            }
        }
    }

    public void UpdateSwipe(Vector2 touchPosition)
    {
        // Only x changes: a touch moving from 100 to 130 shifts the grid 30 units right.
        WindowsGrid.transform.localPosition = new Vector3(WindowsGrid.transform.localPosition.x + touchPosition.x - LastTouchPosition.x, WindowsGrid.transform.localPosition.y, WindowsGrid.transform.localPosition.z);
        LastTouchPosition = touchPosition;
    }

    void ResetIndicators()
    {
        if (Indicators.Count > 0)
        {
            Indicators[0].transform.localScale = activeScale;
            Indicators[0].color = activeColor;
        }

        for (int i = 1; i < Indicators.Count; i++)
        {
            Indicators[i].transform.localScale = passiveScale;
            Indicators[i].color = passiveColor;
        }
    }

    void UpdateIndicator(int oldIndex, int newIndex)
    {
        if (oldIndex==newIndex) return;

        UISprite oldIndicator = Indicators[oldIndex];
        if (oldIndicator != null)
        {
            TweenColor.Begin(oldIndicator.gameObject, 0.2f, passiveColor);
            TweenScale.Begin(oldIndicator.gameObject, 0.2f, passiveScale);
        }

        UISprite newIndicator = Indicators[newIndex];
        if (newIndicator != null)
        {
            TweenColor.Begin(newIndicator.gameObject, 0.2f, activeColor);
            TweenScale.Begin(newIndicator.gameObject, 0.2f, activeScale);
        }
    }
    private Color passiveColor = new Color(0.37f, 0.37f, 0.37f, 1.0f);
    private Color activeColor = Color.white;
    /// <summary>
    /// Both scales are one, so active and passive indicators differ only in color.
    /// </summary>
    private Vector3 passiveScale = Vector3.one;
    private Vector3 activeScale = Vector3.one;
}

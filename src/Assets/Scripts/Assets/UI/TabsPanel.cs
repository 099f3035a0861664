/*
 * Builds tabs from a prefab under a grid and routes their presses. Tab numbers start at 1, and the
 * tab with number n sits at list index n - 1. In tutorial mode only one tab may act; the others
 * call a separate callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Row of tabs numbered from 1; the callback gets the number of the pressed tab.
public class TabsPanel : MonoBehaviour
{
    [SerializeField]
    private TabElement tabPrefab;
    [SerializeField]
    private UIGrid grid;

    private List<TabElement> tabs = new List<TabElement>();
    private Action<int> onTabPressed;

    private bool tutorialMode;
    private int tutorialTab;
    private Action onTutorialTabPressed;
    private Action onOtherTabPressed;
    private TutorialHighlight tutorialHighlight;

    public int CurrentSelectedTab { get; private set; }

    // tabsCount: Count of tab numbers, 0 included (which has no tab)
    public void Init(int tabsCount, Action<int> onTabPressed, int selectedTab)
    {
        this.onTabPressed = onTabPressed;

        // A new Init replaces the previous tabs.
        foreach (var tab in tabs)
            Destroy(tab.gameObject);
        tabs.Clear();

        // A tabsCount of 4 builds tabs 1, 2 and 3.
        for (int i = 1; i < tabsCount; i++)
        {
            var tab = NGUITools.AddChild(grid.gameObject, tabPrefab.gameObject).GetComponent<TabElement>();
            tab.Init(i, TabPressed);
            tabs.Add(tab);
        }
        grid.Reposition();

        // Selecting 0 leaves every tab in the normal state.
        SetSelectedTab(selectedTab);
    }

    // titles: Titles by tab number, 0 included
    public void InitWithTitles(string[] titles, Action<int> onTabPressed)
    {
        Init(titles.Length, onTabPressed, 0);
        // titles[0] has no tab: three titles give tabs 1 and 2, with titles[1] and titles[2].
        for (int i = 1; i < titles.Length; i++)
            tabs[i - 1].SetTitle(titles[i]);
    }

    // titles: Titles of the tabs from the first one
    public void UpdateTitles(string[] titles)
    {
        // Here index 0 is the first tab; titles beyond the tab count are ignored.
        for (int i = 0; i < titles.Length && i < tabs.Count; i++)
            tabs[i].SetTitle(titles[i]);
    }

    public List<TabElement> GetTabs()
    {
        // The live list, not a copy.
        return tabs;
    }

    public void SetSelectedTab(int tabN)
    {
        CurrentSelectedTab = tabN;
        for (int i = 0; i < tabs.Count; i++)
            tabs[i].SetState(i + 1 == tabN ? TabElementState.selected : TabElementState.normal);
    }

    public void WobbleTabs(bool wobble)
    {
        tabs.ForEach(t => t.Wobble(wobble));
    }

    public void FlashTabs(List<TrainingTabsEnum> tabsToFlash)
    {
        foreach (var tab in tabsToFlash)
        {
            // The enum value is the tab number; values with no tab are skipped.
            int index = (int)tab - 1;
            if (index >= 0 && index < tabs.Count)
                tabs[index].Flash();
        }
    }

    #region Tutorial
    // Only the given tab reacts (0 for none); pressing another one calls onOtherTabPressed
    public void SetSelectedTabTutorial(int tabN, Action onPressed, Action onOtherTabPressed, bool highlight)
    {
        tutorialMode = true;
        tutorialTab = tabN;
        onTutorialTabPressed = onPressed;
        this.onOtherTabPressed = onOtherTabPressed;

        RemoveHighlight();
        // Only an existing tab is highlighted, and any earlier highlight was removed just before.
        if (highlight && tabN > 0 && tabN <= tabs.Count)
            tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(tabs[tabN - 1].Widget);
    }

    public void UnSetSelectedTabTutorial(int tabN, bool pressTab)
    {
        tutorialMode = false;
        onTutorialTabPressed = null;
        onOtherTabPressed = null;
        RemoveHighlight();

        // Tutorial mode is already off here, so the press goes through to onTabPressed.
        if (pressTab)
            TabPressed(tabN);
    }

    private void RemoveHighlight()
    {
        if (tutorialHighlight != null)
        {
            Destroy(tutorialHighlight.gameObject);
            tutorialHighlight = null;
        }
    }
    #endregion Tutorial

    private void TabPressed(int tabN)
    {
        // In tutorial mode another tab only triggers onOtherTabPressed. Pressing never changes
        // CurrentSelectedTab; SetSelectedTab does that.
        if (tutorialMode && tabN != tutorialTab)
        {
            if (onOtherTabPressed != null)
                onOtherTabPressed();
            return;
        }

        if (onTabPressed != null)
            onTabPressed(tabN);

        // The tutorial callback runs after the regular one.
        if (tutorialMode && onTutorialTabPressed != null)
            onTutorialTabPressed();
    }
}

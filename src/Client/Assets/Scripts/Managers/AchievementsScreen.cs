/*
 * Shows quests or achievements in an infinite grid: the selected tab picks which achievement
 * manager list fills shownQuests, and GetData serves rows from that list. Changing tab or claiming
 * from a row reloads the list and, once the grid is inited, resets it so rows are fetched again.
 */
using System;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using UnityEngine;

// The manager's quests and achievements, a tab each: a finished one is claimed from its row, an open quest navigates to its job.
public class AchievementsScreen : InfiniteGridScreen
{
    private enum AchievementTabs
    {
        /// <summary>
        /// Index 0 gets an empty title in Init, so Quests and Achievements line up with tab indices
        /// 1 and 2.
        /// </summary>
        None = 0,
        Quests = 1,
        Achievements = 2
    }

    [SerializeField]
    private TabsPanel tabsPanel;

    private List<UserQuestDTO> shownQuests = new List<UserQuestDTO>();

    public override void Init()
    {
        tabsPanel.InitWithTitles(new string[] { string.Empty, ScriptLocalization.Game_Common.quests, ScriptLocalization.Game_Common.achievments }, OnTabPressed);
        // LoadQuests resets the grid only when isInited is set, so this first load just fills the
        // list ahead of base.Init.
        OnTabPressed((int)AchievementTabs.Quests);
        base.Init();
    }

    private void OnTabPressed(int tab)
    {
        tabsPanel.SetSelectedTab(tab);
        LoadQuests();
    }

    private void LoadQuests()
    {
        shownQuests = tabsPanel.CurrentSelectedTab == (int)AchievementTabs.Quests
            ? Singleton<AchievementManager>.Instance.GetShowableQuests()
            : Singleton<AchievementManager>.Instance.GetAllAchievements();
        if (isInited)
        {
            ResetData();
        }
    }

    private void OnAchievementClaimed(ClaimableAchievementElement claimed)
    {
        LoadQuests();
    }

    protected override void TableCellCreated(GameObject theObject)
    {
        theObject.GetComponent<AchievementElement>().Init(OnAchievementClaimed);
    }

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        List<object> dataItems = new List<object>();
        // Copies entries startPlace through startPlace + count - 1; for example, startPlace 10 and
        // count 5 return entries 10 to 14.
        for (int i = startPlace; i < startPlace + count; i++)
        {
            dataItems.Add(shownQuests[i]);
        }
        receivedCallback(dataItems);
    }

    protected override int ScrollDataCount
    {
        get { return shownQuests.Count; }
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.quest);
        base.RefreshScreen();
    }
}

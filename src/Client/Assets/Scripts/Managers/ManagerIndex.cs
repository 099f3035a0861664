/*
 * Menu screen for the manager section. Each time it opens, it adds four large tiles to its grid
 * (history, high scores, staff and quests) and then calls the base Open. Each tile runs a method
 * here, named by string, that asks the screens manager to open the matching screen.
 */
using Common.Helpers;
using I2.Loc;
using UnityEngine;

public class ManagerIndex : GridScreen
{
    public override void Open(bool shouldAnimate)
    {
        FillMatchTypes();

        base.Open(shouldAnimate);
    }

    private void FillMatchTypes()
    {
        var allFightersHistory = CreateNewGridItem().GetComponent<GIBigSelect>();
        // EventDelegate finds the handler by this name string, so renaming a handler without
        // updating the string leaves the tile without an action.
        allFightersHistory.Init(ScriptLocalization.Screens_Titles.history, new EventDelegate(this,
            "OnFightSchedule"), MMAScreen_Type.NotReady
            , "BigSelect_Schedule", false
            , NotificationTypes.NONE, 1.13f, _screenAtlas);

        var highscore = CreateNewGridItem().GetComponent<GIBigSelect>();
        highscore.Init(ScriptLocalization.Screens_Titles.highScore,
            new EventDelegate(this, "OnHighScore"), MMAScreen_Type.Manager_HighScore_Index
            , "BigSelect_HighScore", false
            , NotificationTypes.NONE, .846f, _screenAtlas);

        var staff = CreateNewGridItem().GetComponent<GIBigSelect>();
        staff.Init(ScriptLocalization.Screens_Titles.staffOverview, new EventDelegate(this,
            "OnStaff"), MMAScreen_Type.Shop_TrainerCategories
            , "BigSelect_FightCoach", false
            , NotificationTypes.NONE, .74f, _screenAtlas);

        var quest = CreateNewGridItem().GetComponent<GIBigSelect>();
        quest.Init(ScriptLocalization.Screens_Titles.quest, new EventDelegate(this,
            "OnAchievements"), MMAScreen_Type.Manager_Achievements
            , "BigSelect_Achievments", false
            , NotificationTypes.ACHIEVEMENTS, .81f, _screenAtlas);

        // When sequenced, the tiles go in display order to PlaySequence, which runs as a
        // coroutine.
        if (sequenced)
        {
            var list = new System.Collections.Generic.List<GridItem>();
            list.Add(allFightersHistory);
            list.Add(highscore);
            list.Add(staff);
            list.Add(quest);
            StartCoroutine(PlaySequence(list));
        }
    }

    public void OnFightSchedule()
    {
        // The returned screen is cast to AllFightersHistory and initialised only after it has been
        // opened.
        var theScreen = (AllFightersHistory)Singleton<ScreensManager>.Instance
            .OpenNewBundleScreen(MMAScreen_Type.AllHistory, true);
        theScreen.Init();
    }

    private void OnHighScore()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_HighScore_Index, true);
    }

    private void OnStaff()
    {
        // InitOverview is called on the trainers screen after it has been opened.
        var screen = (ShopTrainers)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(
            MMAScreen_Type.Shop_Trainers, true);
        screen.InitOverview();
    }

    private void OnAchievements()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_Achievements, true);
    }

    private void OnEmpty2() { NavigationBundlesHelper.OpenNotReadyScreen(); }

    public override void RefreshScreen()
    {
        base.RefreshScreen();

        // Sets the shared cross panel's title on every refresh, opening that panel first if none
        // exists.
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.manager);
    }
}

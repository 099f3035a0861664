/*
 * Lists the two high score categories, top fighters and top managers, as big select items. Picking
 * one opens a title-with-cross navigation panel and then that category's screen.
 */
using I2.Loc;
using UnityEngine;

public class HighScoreIndex : GridScreen
{
    public override void Open(bool shouldAnimate)
    {
        // The items are created before base.Open so that they exist when the screen opens. This
        // runs on every open.
        FillHighScoreTables();
        base.Open(shouldAnimate);
    }

    private void FillHighScoreTables()
    {
        var bigSelectFighter = CreateNewGridItem().GetComponent<GIBigSelect>();
        // EventDelegate finds OnTopFighter and OnTopManager by their string names. Renaming those
        // methods breaks the click handlers without a compile error.
        bigSelectFighter.Init(ScriptLocalization.Screens_Highscore.topFighter, new EventDelegate(this, "OnTopFighter"), MMAScreen_Type.Manager_HighScore_TopFighter, "BigSelect_TopFighter", false, NotificationTypes.NONE, 1f, _screenAtlas);
        var bigSelectTrainer = CreateNewGridItem().GetComponent<GIBigSelect>();

        bigSelectTrainer.Init(ScriptLocalization.Screens_Highscore.topManager, new EventDelegate(this, "OnTopManager"), MMAScreen_Type.Manager_HighScore_TopManager, "BigSelect_TopManager", false, NotificationTypes.NONE, 1f, _screenAtlas);
    }

    private void OnTopFighter()
    {
        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_HighScore_TopFighter, true, false, true, true);
    }


    private void OnTopManager()
    {
        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Manager_HighScore_TopManager, true, false, true, true);
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.highScore);
    }
}

/// <summary>
/// Secondary fight menu with three big tiles (gym vs gym, league and tournament). Each tile is
/// bound by method name to a handler that opens the matching screen or the not-ready screen.
/// </summary>
public class FightIndexSecondary : GridScreen
{
    public override void Init()
    {
        base.Init();
        FillMatchTypes();
    }

    void FillMatchTypes()
    {
        GIBigSelect selectItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        // The handlers are private but still reachable, because EventDelegate looks them up by the
        // name string passed here.
        selectItem.Init(I2.Loc.ScriptLocalization.Screens_Titles.gymVsGym, new EventDelegate(this, "OnGymVsGym"), MMAScreen_Type.Fight_Gym_FightersSelect, "missingPrefabIcon");
        selectItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        selectItem.Init(I2.Loc.ScriptLocalization.Screens_Titles.league, new EventDelegate(this, "OnMMALeague"), MMAScreen_Type.NotReady, "missingPrefabIcon");
        selectItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        selectItem.Init(I2.Loc.ScriptLocalization.Screens_Titles.tournament, new EventDelegate(this, "OnTournament"), MMAScreen_Type.NotReady, "missingPrefabIcon");
    }
    /// <summary>
    /// Opens the gym menu without a new navigation panel, unlike the league handler.
    /// </summary>
    private void OnGymVsGym()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_Menu);
    }
    private void OnMMALeague()
    {
        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_League_Roster);
    }
    private void OnTournament()
    {
        NavigationBundlesHelper.OpenNotReadyScreen();
    }
}

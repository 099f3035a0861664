/*
 * Offers two fight-duration tiles and opens the gym fighter selection screen with the chosen
 * duration constant.
 */
using Common.Helpers;
public class DurationScreen : GridScreen
{
    /// <summary>
    /// The tiles are added on every Open rather than once in Init.
    /// </summary>
    public override void Open(bool shouldAnimate)
    {
        base.Open(shouldAnimate);
        FillDurations();
    }
    void FillDurations()
    {
        GIBigSelect selectItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        // Each label is a word followed by the constant's value, for example Minutes and then the
        // value of Fight_GymDuration1.
        selectItem.Init("Minutes " + BaseConstants.Fight_GymDuration1, new EventDelegate(this, "OnDuration1"), MMAScreen_Type.NotReady, "missingPrefabIcon");
        selectItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        selectItem.Init("Hours " + BaseConstants.Fight_GymDuration2, new EventDelegate(this, "OnDuration2"), MMAScreen_Type.NotReady, "missingPrefabIcon");
    }
    /// <summary>
    /// Both handlers open the same selection screen and differ only in the duration passed to its
    /// Init.
    /// </summary>
    public void OnDuration1()
    {
        FightersSelect quickSelectScreen = (FightersSelect)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_FightersSelect, true, true);
        quickSelectScreen.Init(BaseConstants.Fight_GymDuration1);
    }
    public void OnDuration2()
    {
        FightersSelect quickSelectScreen = (FightersSelect)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_FightersSelect, true, true);
        quickSelectScreen.Init(BaseConstants.Fight_GymDuration2);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle("Fight duration");
    }
}

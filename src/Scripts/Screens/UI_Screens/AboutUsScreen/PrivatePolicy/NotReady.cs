/*
 * Opens without animation after hiding the navigation panel; closing shows that panel again and
 * returns to the previous bundle screen.
 */
using UnityEngine;

public class NotReady : MMAScreen
{
    public override void Open(bool shouldAnimate)
    {
        ScreensManager.Instance.CloseCurrentNavigationPanel(false);
        base.Open(false);
    }

    public void OnClose()
    {
        ScreensManager.Instance.OpenCurrentNavigationPanel();
        ScreensManager.Instance.OpenPreviousBundleScreen();
    }
}

/*
 * Covers the UI with a back sprite sized to the UI dimensions and plays the transition sound on
 * Start; returning to this screen reopens the previous bundle screen.
 */
using UnityEngine;

public class LoadingScene : MMAScreen
{
    [SerializeField]
    private UISprite backSprite;

    private void Start()
    {
        Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.TRANS);
        backSprite.width = Singleton<ScreensManager>.Instance.GetUISizes().x;
        backSprite.height = Singleton<ScreensManager>.Instance.GetUISizes().y;
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);

        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    }
}

/*
 * Slide-out menu shown during a fight that toggles its panel with tweens and switches sound
 * effects. Its exit option, once confirmed, skips to the result through the fight object's
 * ResultAfterSkip. The menu hides itself during the tutorial.
 */
using UnityEngine;
using I2.Loc;

public class FightDrawerMenu : MonoBehaviour
{
    [SerializeField]
    private UILabel soundLabel;
    [SerializeField]
    private UILabel brightnessLabel;
    [SerializeField]
    private TweenPosition posTween;
    [SerializeField]
    private TweenAlpha alphaTween;
    [SerializeField]
    private TweenScale arrowFlipper;
    [SerializeField]
    private UISprite invisiCancel;

    private bool drawerOut;

    // Use this for initialization
    void Start()
    {
        // The label shows on unless playerPrefsIsSFXMuted equals 1.
        soundLabel.text = (Singleton<AudioManager>.Instance.playerPrefsIsSFXMuted != 1) ? ScriptLocalization.Game_Common.on : ScriptLocalization.Game_Common.off;
        if (Singleton<TutorialManager>.Instance.isTutorial) {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the tweens forward when closed and in reverse when open, then flips drawerOut. The
    /// invisible cancel sprite is active only while the panel is out, and tapping it closes the
    /// panel.
    /// </summary>
    public void OnDrawer()
    {
        if (!drawerOut)
        {
            posTween.PlayForward();
            alphaTween.PlayForward();
            arrowFlipper.PlayForward();
            invisiCancel.gameObject.SetActive(true);
        }
        else
        {
            posTween.PlayReverse();
            alphaTween.PlayReverse();
            arrowFlipper.PlayReverse();
            invisiCancel.gameObject.SetActive(false);
        }
        drawerOut = !drawerOut;
    }

    public void OnExit()
    {
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.fight_stopWatching, OnExitConfirm, null);
    }

    private void OnExitConfirm()
    {
        Singleton<FightManager>.Instance.fightObject.ResultAfterSkip();
    }

    private void ReturnToMainDelayed()
    {
        Singleton<FightManager>.Instance.ReturnToMain();
    }

    public void OnSound()
    {
        Singleton<AudioManager>.Instance.OnSFX();
        // Read after OnSFX, so the label shows the new state.
        soundLabel.text = (Singleton<AudioManager>.Instance.playerPrefsIsSFXMuted != 1) ? ScriptLocalization.Game_Common.on : ScriptLocalization.Game_Common.off;
    }

    public void OnBrightness()
    {
    }
    
    public void OnInvisiCancel()
    {
        OnDrawer();
    }
}

/*
 * Gold-stash version of the collect icon. It shows only when GoldStashManager reports enough gold
 * and sits at the current gym's stash location. A tap plays effects and, on the main screen
 * outside the tap tutorial, asks GoldStashManager to collect. While enabled, RefreshIcon is
 * subscribed to the manager's currency notifier. If the manager does not exist yet, the
 * subscription waits for it frame by frame.
 */
using UnityEngine;

public class CollectGoldIcon : CollectIconBase {

    public void InitGoldStash() {
        SetType(CollectType.GOLD);
        RefreshIcon();
        if (showNode.GetComponent<ScaleToCamera>() != null)
        {
            showNode.GetComponent<ScaleToCamera>().theCamera = Singleton<GymDesignManager>.Instance.CameraManager.worldUIcam;
        }
    }

    public override bool ReasonToShow() {
        return Singleton<GoldStashManager>.Instance != null && Singleton<GoldStashManager>.Instance.EnoughToCollectGold();
    }

    protected override void ShowObject() {
        base.ShowObject();
        if (Singleton<GymDesignManager>.Instance.CurrentGym != null && Singleton<GymDesignManager>.Instance.CurrentGym.goldStashLocation != null) {
            transform.position = Singleton<GymDesignManager>.Instance.CurrentGym.goldStashLocation.position;
        }
    }

    public override void TryCollect()
    {
        // Taps are ignored while the icon is changing state, during the one-second cooldown, with
        // no current screen, or with no logged-in user.
        if (!changingState && !collectCD && Singleton<ScreensManager>.Instance.CurrentScreen != null && AccountState.User != null) {
            collectCD = true;
            Invoke("BreakCD", 1f);
            PopFX();
            // The shown amount is the real stash count plus the fake stash.
            int currency = AccountState.User.GoldStash.Count + AccountState.User.FakeGoldStash;
            // Particles scale with the amount between -100 and 1000. For 450, InverseLerp gives
            // 550/1100 = 0.5, so 30 particles. For 0 it gives about 0.09, so 5 particles. Any
            // amount of 1000 or more gives the full 60.
            fountain.Emit((int)(60 * Mathf.InverseLerp(-100, 1000, currency)));
            Obravel.Logger.Log.i("[CollectIconBase] GymItemGenerateRequest Collected gold: " + currency);
            howMuch.text = "+" + currency;

            Invoke("AnimateLabel", 0.1f);
            Obravel.Logger.Log.i("[CollectIconBase] Collecting gold...");
            // Off the main screen, or during its tap tutorial, only the visual effects play and no
            // collection is requested.
            if((Singleton<ScreensManager>.Instance.CurrentScreen.ScreenType == MMAScreen_Type.Main) && !((MainScreen)Singleton<ScreensManager>.Instance.CurrentScreen).onTapTutorial) {
                Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.GOLD);
                Singleton<GoldStashManager>.Instance.CollectGoldStash(() => { }, null);
            }
        }
    }

    public void CueForSubscription() {
        if (Singleton<GoldStashManager>.Instance != null) {
            Singleton<GoldStashManager>.Instance.UpdateCurrencyItemsNotifier += RefreshIcon;
        }
        else {
            StartCoroutine(WaitForGoldStashManager());
        }
    }

    /// <summary>
    /// Polls at each frame end until the manager exists, then subscribes once.
    /// </summary>
    System.Collections.IEnumerator WaitForGoldStashManager() {
        while (Singleton<GoldStashManager>.Instance == null) {
            yield return new WaitForEndOfFrame();
        }
        Singleton<GoldStashManager>.Instance.UpdateCurrencyItemsNotifier += RefreshIcon;
    }

    void OnEnable() {
        CueForSubscription();
    }

    void OnDisable() {
        if (Singleton<GoldStashManager>.Instance != null) {
            // Unsubscribing here keeps a later OnEnable from adding a second handler.
            Singleton<GoldStashManager>.Instance.UpdateCurrencyItemsNotifier -= RefreshIcon;
        }
    }
}

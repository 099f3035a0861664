/*
 * Shows a persistent loading screen with a random tip, the display version, a progress bar and a
 * latency readout. The single instance is either loaded on demand from a Resources prefab or
 * adopted in Awake, and it survives scene loads. Init subscribes so that, once loading reports
 * done, the screen destroys itself, hides popups and, outside the tutorial with a gym loaded,
 * opens the main screen. The static status and blink methods do nothing while no instance exists.
 */
using UnityEngine;


using UniRx;

public class Splash : MonoBehaviour
{
    static Splash _instance;
    /// <summary>
    /// The prefab is loaded on first access when no instance exists yet.
    /// </summary>
    private static Splash Instance
    {
        get
        {
            if(_instance == null)
            {
                LoadSplashScreen();
            }
            return _instance;
        }
    }

    [SerializeField]
    UIProgressBar progressBar;
    [SerializeField]
    UILabel status;

    [SerializeField]
    UILabel currentGym;

    [SerializeField]
    UIPopupList _options;

    [SerializeField]
    UILabel tipLabel;

    [SerializeField]
    UILabel versionLabel;

    [SerializeField]
    UIWidget content;

    [SerializeField]
    UILabel latency;

    [SerializeField]
    UIWidget latencyWidget;

    bool inited;

    bool badLatency;

    int photonLatency;

    Color minLatencyText = new Color(0.45f, 0.45f, 0.45f);
    Color maxLatencyText = new Color(0.95f, 0.15f, 0.15f);  //242 38 38

    /// <summary>
    /// The latency readout appears once the round-trip time exceeds 320 ms; its colour reaches full
    /// red at 600.
    /// </summary>
    int latencyToShow = 320;
    float maxBadLatency = 600f;
           

    protected void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if(_instance != this)
        {
            // A second copy destroys itself and skips DontDestroyOnLoad.
            GameObject.Destroy(gameObject);
            Obravel.Logger.Log.e("[Splash] Found another instance, destroying gameobject");
            return;
        }

        GameObject.DontDestroyOnLoad(gameObject);
    }

    static void LoadSplashScreen()
    {
        GameObject splash = Resources.Load<GameObject>("GUI/Screens/Splash");
        _instance = NGUITools.AddChild(Singleton<LoadingManager>.Instance.uiRoot.gameObject, splash).GetComponent<Splash>();
        GameObject.DontDestroyOnLoad(_instance.gameObject);
    }

    protected void Start()
    {
        // The integer overload of Range excludes its upper bound, so the tip key ends in 1 through
        // 16.
        var randomIndex = UnityEngine.Random.Range(1, 17);
        var s = "Tips/splash_" + randomIndex;
        tipLabel.text = I2.Loc.ScriptLocalization.Screens_Splash.splash_tip + I2.Loc.ScriptLocalization.Get(s);

        versionLabel.text = Common.Constants.VersionConstants.DisplayVersion;
    }

    public static void StartLoadingCoroutina()
    {
        if(_instance != null && _instance.inited)
        {
            return;
        }
        Instance.Init();
    }

    static float loadingProgress;

    void Init()
    {        
        loadingProgress = 0;

        // The subscription reacts only to true and is tied to the instance through AddTo, so it is
        // disposed when the splash is destroyed.
        Singleton<LoadingManager>.Instance.DoneLoading.Where(val => val).Subscribe(val =>
        {
            Instance.status.GetComponent<UITweener>().enabled = false;

            Destroy(Instance.gameObject);

            Singleton<PopupSystem>.Instance.HideAll();
            Singleton<PopupSystem>.Instance.HideConnectionLostPopup();

            if(!Singleton<TutorialManager>.Instance.isTutorial && Singleton<GymDesignManager>.Instance.CurrentGym != null)
            {
                Singleton<ScreensManager>.Instance.OpenMainScreen();
            }
        }).AddTo(Instance);

        if (!Singleton<LoadingManager>.Instance.DoneLoading.Value)
        {
            Singleton<PopupSystem>.Instance.HideAll(false);
        }        

        Singleton<ScreensManager>.Instance.CloseAllScreens(false, true);

        Instance.inited = true;

        badLatency = false;
        latencyWidget.gameObject.SetActive(false);
    }

    void Update()
    {
        // Ten progress units fill the bar: with loadingProgress at 5, the value is 0.5.
        progressBar.value = loadingProgress / 10f;

        photonLatency = PhotonNetwork.networkingPeer.RoundTripTime;


        // badLatency latches: once set, it stays on until Init clears it, even if latency later
        // drops.
        if(photonLatency > latencyToShow)
        {
            badLatency = true;
        }

        if (badLatency)
        {
            latencyWidget.gameObject.SetActive(true);

            latency.text = photonLatency.ToString();
            // Example: 450 ms gives t = 0.75, three quarters of the way to red; Color.Lerp clamps
            // t, so anything above 600 stays fully red.
            latency.color = Color.Lerp(minLatencyText, maxLatencyText, photonLatency / maxBadLatency);
        }

    }

    public static void ChangeStatusText(string localizedText, int updateProgress = 1, bool overWrite = false)
    {
        if(_instance == null)
        {
            return;
        }

        // By default the step is added (3 plus 1 gives 4); overWrite sets the total directly (8
        // gives 0.8 on the bar).
        if (!overWrite)
        {
            loadingProgress += updateProgress;
        }
        else
        { 
            loadingProgress = updateProgress;
        }

        Instance.status.text = localizedText;
    }

    public static void StartBlinking()
    {
        if (_instance == null)
            return;

        Instance.status.GetComponent<UITweener>().enabled = true;
    }

    public static void StopBlinking()
    {
        if (_instance == null)
            return;

        // Keeps the label's colour but forces alpha to 1, so it is fully visible wherever the
        // blink left it.
        Instance.status.GetComponent<UILabel>().color = new Color(Instance.status.GetComponent<UILabel>().color.r, Instance.status.GetComponent<UILabel>().color.g, Instance.status.GetComponent<UILabel>().color.b, 1f);
        Instance.status.GetComponent<UITweener>().enabled = false;

    }

    delegate string getSplashText();
}

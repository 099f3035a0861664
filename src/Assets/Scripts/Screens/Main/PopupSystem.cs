/*
 * Single entry point for modal popups: message, confirmation, secure delete, loading, reconnect,
 * blocking, touch info, training complete and login type. Showing a message, confirmation or
 * secure delete popup first hides the loading popup and the other of those, so they never stack.
 * loadingActive tracks the loading fade so it plays forward once on showing and reverse once on
 * hiding. The training complete window is tied into the main screen's overlay queue.
 */
using UnityEngine;

public class PopupSystem : Singleton<PopupSystem>
{
    [SerializeField]
    private LoadingPopup reconnectLoadingPopup;
    [SerializeField]
    private MessagePopup reconnectPopup;
    [SerializeField]
    private LoadingPopup loadingPopup;
    [SerializeField]
    private MessagePopup messagePopup;
    [SerializeField]
    private SkillChangeScreen trainingCompleteWindow;
    [SerializeField]
    private SecureDeletePopup secureDeletePopup;
    [SerializeField]
    private TouchInfoPopup touchInfoPopup;
    [SerializeField]
    private BlockingPopup blockingPopup;
    [SerializeField]
    private SelectLoginTypePopup selectLoginTypePopup;

    /// <summary>
    /// Only the message and loading popups count toward this flag.
    /// </summary>
    public bool IsActive
    {
        get 
        {
            return messagePopup.IsActive || loadingPopup.IsActive; 
        }
    }

	[HideInInspector]
    public bool ConnectionLostShown = false;

	private bool loadingActive = false;

    public void ShowBlockingGamePopup(string text)
    {
        blockingPopup.Show(text, null, null);
    }

    public void ShowBlockingGamePopup(string text, string buttonText, System.Action onButton)
    {
        blockingPopup.Show(text, buttonText, onButton);
    }

    public void ShowSecureDeletePopup(string text, System.Action onConfirm, System.Action onCancel,
        string safeWord = "DELETE")
    {
        loadingPopup.Hide();
        messagePopup.Hide();
        // The default "DELETE" is swapped for the localized default phrase; any other safe word is
        // passed as given.
        secureDeletePopup.Show(text, onConfirm, onCancel,
            safeWord != "DELETE" ? safeWord : I2.Loc.ScriptLocalization.Game_Popup.secureDefaultPhrase);
    }

    public void ShowMessagePopup(string text, System.Action onConfirm = null, bool highLight = false)
    {
        loadingPopup.Hide();
        secureDeletePopup.Hide();
        messagePopup.Show(text, onConfirm, highLight);
    }

    public void ShowConfirmationPopup(string text, System.Action onConfirm, System.Action onCancel, 
        bool highLight = false, bool yesNo = false)
    {
        loadingPopup.Hide();
        secureDeletePopup.Hide();
        messagePopup.Show(text, onConfirm, onCancel, highLight, yesNo);
    }

    public void ShowConnectionLostPopup(string text, System.Action onConfirm)
    {
		ConnectionLostShown = true;

        reconnectPopup.Show(text, onConfirm, false);
    }

	public void HideConnectionLostPopup()
	{
        reconnectPopup.Hide();
        ConnectionLostShown = false;
	}

    public void ShowConfirmationPopupWithCost(string text, System.Action onConfirm, System.Action onCancel, 
        Common.Types.ItemIdCount cost, bool highlightOkButton = false)
    {
        loadingPopup.Hide();
        secureDeletePopup.Hide();
        messagePopup.ShowWithCost(text, onConfirm, onCancel, cost, highlightOkButton);
    }

	public void ShowLoadingAnimation(string loadingText = null, System.Action cancelAction = null)
	{
		// Fade-in plays only when going from hidden to shown; repeated calls just update text and
		// cancel action.
		if (!loadingActive)
		{
			loadingPopup.GetComponent<TweenAlpha>().PlayForward();
		}

		loadingPopup.ShowLoadingAnimation(loadingText, cancelAction);
		loadingActive = true;
	}

#region TouchInfoPopup

    public void ShowTouchInfoPopup(string infoText, Vector3 infoPosition)
    {
        touchInfoPopup.Show(infoPosition, infoText);
    }

    public void ShowTouchInfoPopup(string infoText)
    {
        // With no active touch nothing is shown.
        if (UICamera.currentTouch != null)
        {
            touchInfoPopup.Show(UICamera.currentTouch.pos, infoText);
        }
    }

    public void HideTouchInfoPopup()
    {
        touchInfoPopup.Hide();
    }

#endregion

	public void HideLoadingAnimation(float delay = -0.001f)
	{
		// Default delay plus fade duration lands the hide just before the reverse fade ends: with
		// a 0.3 s fade Hide runs after 0.299 s; with a zero fade the total is negative and Hide is
		// immediate.
		delay += loadingPopup.GetComponent<TweenAlpha>().duration;

		// Drops a Hide scheduled by an earlier call so only this call's timing applies.
		loadingPopup.CancelInvoke("Hide");

		if (delay <= 0)
		{
			loadingPopup.Hide();
		}
		else
		{
			loadingPopup.Invoke("Hide", delay);
		}

		if (loadingActive)
		{
			loadingPopup.GetComponent<TweenAlpha>().PlayReverse();
		}

        loadingActive = false;
    }

	public bool IsLoadingAnimationActive()
	{
		return loadingActive;
	}

	/// <summary>
	/// Hides every popup except the reconnect message popup; loginTypeStays keeps the login type
	/// popup open.
	/// </summary>
	public void HideAll(bool loginTypeStays = false)
    {
		loadingPopup.Hide();
        messagePopup.Hide();
        secureDeletePopup.Hide();
        reconnectLoadingPopup.Hide();
        trainingCompleteWindow.Close();
        secureDeletePopup.Hide();
        touchInfoPopup.Hide();
        blockingPopup.Hide();
        if (!loginTypeStays)
        {
            selectLoginTypePopup.Hide();
        }
    }

    /// <summary>
    /// Hides training complete window
    /// </summary>
    public void HideCompleteTrainingPopup()
    {
        trainingCompleteWindow.gameObject.SetActive(false);

        MainScreen mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
        if (mainScreen != null)
        {
            mainScreen.OverlayFinished(MainScreen.OverlayType.SKILLCHANGE);
        }
    }

    /// <summary>
    /// Shows training complete window
    /// </summary>
    public void ShowCompleteTrainingPopup(Assets.Scripts.Helper.TrainingHelper.TimingModel timinigModel, System.Action onComplete)
    {
        MainScreen mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
        if (mainScreen != null)
        {
            // Queues the window as a SKILLCHANGE overlay with no callback so
            // HideCompleteTrainingPopup can report it finished; with another screen current, the
            // window shows without queueing.
            mainScreen.QueueOverlay(new System.Collections.Generic.KeyValuePair<MainScreen.OverlayType, System.Action>(MainScreen.OverlayType.SKILLCHANGE, null));
        }

        trainingCompleteWindow.gameObject.SetActive(true);
        trainingCompleteWindow.Init(timinigModel, onComplete);
    }

    public void ShowLoginChooseTypePopup(System.Action onGameService, System.Action onFB, System.Action onStartNewGame, bool isOnlySelectMode = false)
    {
        selectLoginTypePopup.Show(onGameService, onFB, onStartNewGame, isOnlySelectMode);
    }

    public void HideLoginChooseTypePopup()
    {
        selectLoginTypePopup.Hide();
    }
}

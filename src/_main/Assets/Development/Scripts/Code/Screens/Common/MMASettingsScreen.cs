/*
 * Drives the settings screen: Init and Start read account, audio and quality state into labels and
 * button colours, and the button handlers change that state. The Facebook and game-service buttons
 * share one flow. When not connected they call Login, which authenticates through
 * CredentialsManager, fetches account info, and then either opens a progress-choice screen (when
 * the user id differs) or syncs progress. When connected, a click either fully logs out, falling
 * back to another stored login or Guest, or only drops the local login. Changes to the active
 * login end in Reauthenticate, which reloads the game and queues reopening this screen, while
 * quality is tracked from the slider and applied only in Close.
 */
using System;
using UnityEngine;
using Common.Operations.RequestAndResponse;
using Common.Types;
using Obravel.Operations.CustomOperations;

public class MMASettingsScreen : MMAScreen {

	/// <summary>
	/// Instantiated as a new child of this screen on every LinkClicked call.
	/// </summary>
	[SerializeField] GameObject linkPopupPrefab;

	/// <summary>
	/// Tinted green or red by ToggleFBButton; its child label holds the connected or disconnected
	/// text.
	/// </summary>
	[SerializeField] UISprite facebookButton;
	[SerializeField] UITexture profilePicture;
	[SerializeField] UILabel idLabel;
	[SerializeField] Texture2D defaultProfilePic;

	[SerializeField] UILabel musicLabel;
	[SerializeField] UILabel sfxLabel;
	[SerializeField] UILabel GPGCLabel;

	[SerializeField] UILabel userNameLabel;
	[SerializeField] UILabel versionLabel;
	[SerializeField] UILabel languageLabel;
	[SerializeField] UILabel loginTypeLabel;
	[SerializeField] UIWidget languageParent;
	[SerializeField] AnimatedButton helpButton;

	/// <summary>
	/// True means music is audible; set from the stored mute flag in Start and flipped in OnMusic
	/// so the label can be chosen without asking AudioManager again.
	/// </summary>
	private bool musicLatch;
	private bool sfxLatch;
	/// <summary>
	/// Decides whether a click in FacebookClicked logs in or out; it is set only through
	/// TriedLoggingInFB.
	/// </summary>
	private bool fbConnected;
	
	[SerializeField] UISlider qualitySlider;
	/// <summary>
	/// Tolerance for snapping the slider to the three quality levels in OnQuality.
	/// </summary>
	private float sliderErr = 0.05f;
	/// <summary>
	/// Holds the integer value of a QualitySettingLevels member; compared in Close with
	/// startQualitySettings, the level captured at Init.
	/// </summary>
	private int currentQualitySettings;
	private int startQualitySettings;

	[SerializeField] UILabel gamePlayButtonLabel;
    [SerializeField] UISprite gamePlayButton;

	/// <summary>
	/// Plays the same role for the game-service button that fbConnected plays for Facebook, and is
	/// set only by SetGameServiceState.
	/// </summary>
	private bool gameServiceLoggined;

	// OVERRIDE

    public override void Init() {

		// Both buttons count as connected when their kind is the active login or a stored local
		// login exists.
		OnInitFBButton();
		OnInitGamePlayButton();


		// Init id label
		idLabel.text = AccountState.User.Id.ToString();
		userNameLabel.text = Util.UppercaseFirst(AccountState.User.ManagerName);
		
		// Init service labels
		GPGCLabel.text = I2.Loc.ScriptLocalization.Game_Connection.gpSignin;

		// Init quality settings
		qualitySlider.value = Singleton<GameManager>.Instance.currentQuality == QualitySettingLevels.LOW ? 0.0f :
			Singleton<GameManager>.Instance.currentQuality == QualitySettingLevels.MEDIUM ? 0.5f : 1.0f;
		// The slider was set to exactly 0, 0.5 or 1, so OnQuality maps it back to the same level.
		// This must run before startQualitySettings is captured, so that Close sees a change only
		// if the user moves the slider.
		OnQuality();
		startQualitySettings = currentQualitySettings;
		
		languageParent.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);

		loginTypeLabel.gameObject.SetActive(false);

		// Sets the title, version and language name; HideLoading runs it again after a language
		// change.
		RefreshScreen();
	}

    /// <summary>
    /// Keeps the button look and fbConnected in step; every Facebook state change on this screen
    /// goes through here.
    /// </summary>
    private void TriedLoggingInFB(bool success) {

        if(success == true) {
            ToggleFBButton(true);
            fbConnected = true;
        }
        else {
            ToggleFBButton(false);
            fbConnected = false;
        }
    }

    void Start() {

		// A nonzero stored mute flag means muted, so the label shows off and the latch is false.
		if(Singleton<AudioManager>.Instance.playerPrefsIsMusicMuted != 0) {
			musicLabel.text = I2.Loc.ScriptLocalization.Game_Common.off;
			musicLatch = false;
		}
		else {
			musicLabel.text = I2.Loc.ScriptLocalization.Game_Common.on;
			musicLatch = true;
		}

		if(Singleton<AudioManager>.Instance.playerPrefsIsSFXMuted != 0) {
			sfxLabel.text = I2.Loc.ScriptLocalization.Game_Common.off;
			sfxLatch = false;
		}
		else {
			sfxLabel.text = I2.Loc.ScriptLocalization.Game_Common.on;
			sfxLatch = true;
		}

	}
		
	
	// AUDIO SETTINGS

    public void OnMusic() {
		// AudioManager toggles music itself; the latch and label flip alongside it and so depend
		// on the state read in Start.
		Singleton<AudioManager>.Instance.OnMusic();
		if(musicLatch == true) {
			// Mute
			musicLatch = false;
			musicLabel.text = I2.Loc.ScriptLocalization.Game_Common.off;
		}
		else {
			// Unmute
			musicLatch = true;
			musicLabel.text = I2.Loc.ScriptLocalization.Game_Common.on;
		}
	}

	public void OnSFX() {

		Singleton<AudioManager>.Instance.OnSFX();
		if(sfxLatch == true) {
			// Mute
			sfxLatch = false;
			sfxLabel.text = I2.Loc.ScriptLocalization.Game_Common.off;
		}
		else {
			// Unmute
			sfxLatch = true;
			sfxLabel.text =  I2.Loc.ScriptLocalization.Game_Common.on;
		}
	}

	/// <summary>
	/// Snaps the slider to a level: above 0.95 is HIGH, above 0.45 is MEDIUM, anything else is LOW.
	/// For example, 0.6 fails 0.6 &gt; 0.95, passes 0.6 &gt; 0.45 and gives MEDIUM, while 0.3 stays
	/// LOW.
	/// </summary>
	public void OnQuality() {

		currentQualitySettings = (int)QualitySettingLevels.LOW;
		if(qualitySlider.value > 1.0f - sliderErr) {
			currentQualitySettings = (int)QualitySettingLevels.HIGH;
		}
		else if(qualitySlider.value > 0.5f - sliderErr){
			currentQualitySettings = (int)QualitySettingLevels.MEDIUM;
		}

	}

	public void OnHelp() {
		Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Help_HelpScreen);
		// The cast relies on the panel opened for the TitleWithCross type being a TitleWithCross.
		TitleWithCross title = (TitleWithCross) Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
		title.SetNoTitleMode();
	}

	void OnInitFBButton() {
		bool _loggedIn = CredentialsManager.ActiveInfoKind == LoginInfoKind.Facebook ||
			CredentialsManager.IsLocalLoginned(LoginInfoKind.Facebook);

		TriedLoggingInFB(_loggedIn);
	}

	void ToggleFBButton(bool _loggedIn) {
		if(_loggedIn) {
			facebookButton.color = Color.green;
			facebookButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.Game_Connection.Connected;
		}
		else {
			facebookButton.color = Color.red;
			facebookButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.Game_Connection.Disconnected;
		}
	}
	
	public void FacebookClicked() {
		// There are three cases. When not connected, the click logs in; a failed login leaves the
		// button unchanged. When Facebook is the active login, Logout falls back to another login
		// and offers a reload. Otherwise Facebook is only a linked local login, and it is dropped
		// without a reload.
		if(!fbConnected) {
			Login(LoginInfoKind.Facebook, I2.Loc.ScriptLocalization.Screens_Popup.game_fbConnectFail, (bool loginSuccess) => {
				if(loginSuccess) {
					TriedLoggingInFB(true);
				}
			}, CredentialsManager.ActiveInfoKind == LoginInfoKind.Guest);
		}
		else if(CredentialsManager.ActiveInfoKind == LoginInfoKind.Facebook) {
			Logout(LoginInfoKind.Facebook, () => {
				TriedLoggingInFB(false);
			});
		}
		else {
			LogoutLocal(LoginInfoKind.Facebook);
			TriedLoggingInFB(false);
		}

	}
	/// <summary>
	/// Mirrors FacebookClicked for the login kind given by CredentialsManager.GameServiceLoginType.
	/// </summary>
	public void OnServiceSignIn() {
		if(!gameServiceLoggined) {
			Login(CredentialsManager.GameServiceLoginType, "Fail", (bool loginSuccess) => {
				if(loginSuccess) {
					SetGameServiceState(true);
				}
			}, CredentialsManager.ActiveInfoKind == LoginInfoKind.Guest);
		}
		else if(CredentialsManager.ActiveInfoKind == CredentialsManager.GameServiceLoginType) {
			Logout(CredentialsManager.GameServiceLoginType, () => {
				SetGameServiceState(false);
			});
		}
		else {
			LogoutLocal(CredentialsManager.GameServiceLoginType);
			SetGameServiceState(false);
		}
	}

	/// <summary>
	/// Chains an availability check, the loading animation, CredentialsManager.Login and
	/// GetAccountInfo, then branches on whether the returned user id matches the current account.
	/// loginFromGuest changes the matching-id path to a reload prompt instead of a sync.
	/// </summary>
	private void Login(LoginInfoKind infoKind, string failMessage, Action<bool> loginResult, bool loginFromGuest) {

		// An unavailable provider shows a popup and returns without calling loginResult.
		if(!CredentialsManager.Get(infoKind).IsAvailable) {
			Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Settings.authNotAvailable);
			return;
		}

		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
		CredentialsManager.Login(infoKind, (bool succeed) => {
			Obravel.Logger.Log.w ("[SettingsScreen] Login result - " + succeed);
			if(succeed) {
				Obravel.Logger.Log.w ("[SettingsScreen] Getting account info");
				CredentialsManager.GetAccountInfo(
					CredentialsManager.Get(infoKind),
					(GetAccountInfoResponse accountInfo) => {
						Singleton<PopupSystem>.Instance.HideLoadingAnimation();

						// A null accountInfo falls through to the same-id branch.
						if (accountInfo != null && accountInfo.UserId != AccountState.User.Id) {
							var chooseProgressScreen = (ChooseProgressScreen)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.ChooseProgressScreen, true, false, false, false);
							// Three callbacks, in order. The first runs SyncAccount for infoKind
							// and, when coming from Guest, also prompts a reload as that kind. The
							// second switches to infoKind, marks it locally logged in and
							// reauthenticates. The third reports false.
							chooseProgressScreen.Init(() => {
								Obravel.Logger.Log.w ("[SettingsScreen] Syncing new progress to current account");
								CredentialsManager.SyncAccount(infoKind, (bool result) => {
									if (loginFromGuest) {
										Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_reloadConfirm, () => {
											CredentialsManager.ActiveInfoKind = infoKind;
											Reauthenticate(() => {});
										});
									}
									Singleton<PopupSystem>.Instance.HideLoadingAnimation();
									if (loginResult != null) loginResult(result);
								}, true);
							}, () => {
								Obravel.Logger.Log.w("[SettingsScreen] User ids different, reauth to {0} and syncing to {1}", infoKind, CredentialsManager.ActiveInfoKind);

								// The previous kind is captured before being overwritten so it can
								// be scheduled with SetSyncOnNextLoad once reauthentication
								// completes.
								var prevLoginKind = CredentialsManager.ActiveInfoKind;
								CredentialsManager.ActiveInfoKind = infoKind;
								CredentialsManager.SetLocalLoginned(infoKind, true);
								Reauthenticate(() => {
									CredentialsManager.SetSyncOnNextLoad(prevLoginKind);
								});
							}, () => {
								if (loginResult != null) loginResult(false);
							}, accountInfo);
						}
						else {
							Obravel.Logger.Log.w("[SettingsScreen] Ids are the same, syncing new progress to current account");

							// Coming from Guest, no sync runs here: the reload prompt is shown and
							// loginResult(true) fires immediately, before the user answers the
							// popup.
							if (loginFromGuest) {
								Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_reloadConfirm, () => {
									CredentialsManager.ActiveInfoKind = infoKind;
									CredentialsManager.SetLocalLoginned(infoKind, true);
									Reauthenticate(() => {});
								});
								Singleton<PopupSystem>.Instance.HideLoadingAnimation();
								if (loginResult != null) loginResult(true);
							}
							else {
								CredentialsManager.SyncAccount(infoKind, (bool result) => {
									if (loginResult != null) loginResult(result);
								}, true);
							}
						}
					},
					(short errorCode) => {
						Singleton<PopupSystem>.Instance.HideLoadingAnimation();
						// loginResult(false) fires only from the error popup's callback.
						OperationErrorHandler.SimpleMessageShowPopup(errorCode, () => {
							if (loginResult != null) loginResult(false);
						});
					}
				);
			}
			else {
				Singleton<PopupSystem>.Instance.ShowMessagePopup(failMessage, null);
				if (loginResult != null) loginResult(false);
				Singleton<PopupSystem>.Instance.HideLoadingAnimation();
			}
		}, false);
	}

	/// <summary>
	/// Once the connection reauthenticates, this queues reopening Settings for when loading
	/// finishes and then starts the splash reload; onComplete runs after the reload has been
	/// started.
	/// </summary>
	private void Reauthenticate(Action onComplete) {
		Connection.Instance.Reauthenticate(() => {
			SetOpenSettingsActionOnReload();
			Singleton<LoadingManager>.Instance.SplashReloadGame();
			if (onComplete != null) onComplete();
		});
	}

	private void SetOpenSettingsActionOnReload()
	{
		// Hides popups and closes every screen before opening Settings, so the reloaded game lands
		// on this screen.
		Singleton<GameManager>.Instance.SetFinishLoadAction(() => {
			Singleton<PopupSystem>.Instance.HideAll(false);
			Singleton<ScreensManager>.Instance.CloseAllScreens(true, true);
			Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Settings_Settings);
		});
	}

	/// <summary>
	/// Clears the local flag and calls LogOut with false; unlike Logout, there is no fallback login
	/// or reload.
	/// </summary>
	private void LogoutLocal(LoginInfoKind infoKind) {
		CredentialsManager.SetLocalLoginned(infoKind, false);
		CredentialsManager.LogOut(infoKind, false);
	}

	/// <summary>
	/// After logging out, logs in with the first stored local login among the kinds in the array,
	/// or as Guest if none is found, and offers a reload. loggedOut runs whether or not that login
	/// succeeded.
	/// </summary>
	private void Logout(LoginInfoKind infoKind, Action loggedOut) {
		CredentialsManager.LogOut(infoKind);
		CredentialsManager.SetLocalLoginned(infoKind, false);

		var firstLogined = CredentialsManager.GetLocalFirstLoginned(new LoginInfoKind[] { LoginInfoKind.Device });
		Obravel.Logger.Log.e ("First login found - " + firstLogined);
		if (!firstLogined.HasValue) {
			firstLogined = LoginInfoKind.Guest;
		}

		CredentialsManager.Login(firstLogined.Value, (bool succeed) => {
			if (succeed) {
				Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_reloadConfirm, () => {
					Reauthenticate(() => { });
				});
			}
			else {
				Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_logoutError);
			}

			if (loggedOut != null) loggedOut();
		}, true);
	}

	private void CollectFBdata() {
		// The texture is applied to profilePicture whenever the callback delivers it.
		CredentialsManager.GetUserImage(Common.Types.LoginInfoKind.Facebook, (Texture texture) => {
			profilePicture.mainTexture = texture;
		});
	}

	public void LinkClicked() {
		GameObject go = ((GameObject)NGUITools.AddChild(this.gameObject, linkPopupPrefab));
		LinkDevice linkDevice = go.GetComponent<LinkDevice>();
		// The NotLoggedIn coroutine starts only when UserAuthenticated returns false.
		if(!UserAuthenticated()) {
			StartCoroutine(linkDevice.NotLoggedIn());
		}
	}

	public void LanguageClicked() {
		// Cancelling the pending HideLoading lets rapid clicks cycle through languages, with a
		// single refresh 0.1 s after the last click.
		CancelInvoke("HideLoading");

		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
		LocalizationHelper.SetNextLanguage();
		UpdateLanguageName();

		Invoke("HideLoading", 0.1f);
	}

	private void HideLoading() {
		RefreshScreen();
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.2f);
	}
	private void UpdateLanguageName() {
		// Looks up the display name under the key made from Game/Language/ followed by the stored
		// language.
		languageLabel.text = I2.Loc.ScriptLocalization.Get("Game/Language/" + LocalizationHelper.GetStorageLanguage(), true, 0, true, false, null, null);
	}

	private bool UserAuthenticated() {
		return true;
	}

	public override void RefreshScreen () {
		NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.settings);
		
		versionLabel.text = Common.Constants.VersionConstants.DisplayVersion;

		UpdateLanguageName();
	}

	void OnInitGamePlayButton() {
		if (CredentialsManager.ActiveInfoKind == CredentialsManager.GameServiceLoginType || CredentialsManager.IsLocalLoginned(CredentialsManager.GameServiceLoginType)) {
			SetGameServiceState(true);
		}
		else {
			SetGameServiceState(false);
		}
	}

	void SetGameServiceState(bool isLogginned) {
		gameServiceLoggined = isLogginned;

		if(isLogginned) {
			gamePlayButtonLabel.text = I2.Loc.ScriptLocalization.Game_Connection.Connected;
			gamePlayButton.color = Color.green;
		}
		else {
			gamePlayButtonLabel.text = I2.Loc.ScriptLocalization.Game_Connection.Disconnected;
			gamePlayButton.color = Color.red;
		}
	}

	public void OnTestPurchase() {
		Obravel.Logger.Log.i("[BuyProduct] com.fenlelor.testpurchase start");
		
		// Buys a fixed product id, showing a success popup or an error popup chosen by code.
		Singleton<PurchasesTool>.Instance.BuyProduct(
			"com.fenlelor.testpurchase",
			() => {
				Obravel.Logger.Log.i("[BuyProduct] com.fenlelor.testpurchase good");

				Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.purchase_succeed);
			}, 
			(short code) => {
				OperationErrorHandler.SimpleMessageShowPopup(code);
			}
			);

	}

	public void ClearIcons()
	{ 
		// After confirmation, recursively deletes the Icons folder under persistentDataPath;
		// nothing happens if the folder does not exist.
		Singleton<PopupSystem>.Instance.ShowConfirmationPopup("Do you want to clear out your cached icons?", () => {
			string iconPath = System.IO.Path.Combine(Application.persistentDataPath, "Icons");

			if(System.IO.Directory.Exists(iconPath))
			{
                System.IO.Directory.Delete(iconPath, true);
			}
		}, null);
	}

	public override void Close() {

		// Quality is written to GameManager only when it differs from the level at Init, and
		// before base.Close runs.
		if(currentQualitySettings != startQualitySettings) {
			Singleton<GameManager>.Instance.currentQuality = (QualitySettingLevels)currentQualitySettings;
		}


		base.Close();
	}

}

/*
 * Checks a manager name and a gym name typed by the player. If both pass, it either hands them to
 * a tutorial callback or sends them to the server and opens the main screen on success. The
 * manager field is checked first, so only the first failing field gets a message and a shake
 * tween. A lock blocks repeat server requests until a failure releases it. Guest players can also
 * link an existing account, which closes this screen and reopens it if they back out.
 */
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.RequestAndResponse;
using System;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;
using System.Linq;
using Common.Types;
using Assets.Scripts.User;

public class ChooseManagerName : MMAScreen {
	[SerializeField] UIInput managerField;
	[SerializeField] UIInput gymField;

	[SerializeField] private AnimatedButton haveAccountButton;

	private Action OnTutorialComplete = null;

	private TutorialStepData bobData = null;

	private bool spamLock = false;

	public override void Init() {
		// The link-account button shows only when the active login is a guest login.
		haveAccountButton.gameObject.SetActive(CredentialsManager.ActiveInfoKind == LoginInfoKind.Guest);
		base.Init();
	}
	public void SetTutorialMode(Action onComplete) {
		OnTutorialComplete = onComplete;
		// Hides the link button for the tutorial whatever Init chose, though a later Init call
		// checks for a guest login again.
		haveAccountButton.gameObject.SetActive(false);
	}

	public void Apply() {
		// Both names are checked up front, but when both fail only the manager message shows,
		// because the branches below form an else-if chain.
		int managerResult = ValidName(managerField.value);
		int gymResult = ValidName(gymField.value);

		if (managerResult > 0) {
			ShowPrompt(managerResult == 1 ? "Please input a longer manager name." : "Manager name invalid.");
			managerField.GetComponent<TweenScale>().ResetToBeginning();
			managerField.GetComponent<TweenScale>().PlayForward();
		} else if (gymResult > 0) {
			ShowPrompt(gymResult == 1 ? "Please input a longer gym name." : "Gym name invalid.");
			gymField.GetComponent<TweenScale>().ResetToBeginning();
			gymField.GetComponent<TweenScale>().PlayForward();
		} else {            // All seems ok
			Go();
		}
	}

	/// <summary>
	/// Checks run in order and the first match wins: "ab" returns 1 before the word list is read,
	/// and three spaces pass the length check and return 2.
	/// </summary>
	int ValidName(string name) {
		// returns int // status codes to display
		// 0: ok
		// 1: too short
		// 2: invalid

		int result = 0;
		if (name.Length < 3) {              // Too short
			result = 1;
		} else if (name.Contains("Choose Name")) {  // Is Default Text
			result = 2;
		} else if (StringExtension.IsNullOrWhiteSpace(name)) {              // Is just whitespace
			result = 2;
		} else {
			// Each word in the grid is matched as a case-sensitive substring, so a banned word
			// inside a longer name also rejects it.
			foreach (KeyValuePair<short, CurseWordGRSI> kv in Storage.GetGrid<CurseWordGSI>().Values) {
				if (name.Contains(kv.Value.Word)) {
					result = 2;
					break;
				}
			}
		}

		return result;
	}

	void ShowPrompt(string text) {
		// Skips showing the popup again when the same message is already visible, so repeated taps
		// don't restart it.
		if (Singleton<TutorialManager>.Instance.MessagePopup.gameObject.activeSelf && bobData != null && bobData.MessageText == text) {
			return;
		}
		// The stored step data is replaced each time, so the duplicate check above always compares
		// against the latest message.
		bobData = new TutorialStepData(text, new Vector2(0, -300f), 5f);
		Singleton<TutorialManager>.Instance.MessagePopup.SetData(bobData);
	}

	void Go() {
		if (OnTutorialComplete != null) {
			// we're adding the username in the tutorial flow, additional info is not needed yet
			UserInfo.SetUpdateNames(managerField.value, gymField.value);
			OnTutorialComplete();
		} else {        // Asked for Name Input, needs to be done to continue playing
						// Spam Control
			if (spamLock)
				return;
			// The lock stays set after success because the main screen opens; only the failure
			// callback releases it.
			spamLock = true;
			Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
			CustomNetwork.Operations.UpdateUserInfoOp.SendRequest(
				response => {
					Log.i("[CredentialsManager] UpdateUserInfoRequest succeded. name: {0}", managerField.value);
					AccountState.User.SetManagerName(managerField.value);
					Singleton<PopupSystem>.Instance.HideLoadingAnimation(-.001f);           // Negative value so we get it perfectly right
					Singleton<ScreensManager>.Instance.OpenMainScreen(null, true);
				},
				new UpdateUserInfoRequest(managerField.value, gymField.value),
				failCode => {
					spamLock = false;
					OperationErrorHandler.SimpleMessageShowPopup(failCode);
				}
			);
		}
	}

	public void LinkOld() {
		// Closes this screen before showing the login choice; the back option hides that popup and
		// reopens this screen.
		Close();
		Singleton<PopupSystem>.Instance.ShowLoginChooseTypePopup(
						() => {
							// google
							CredentialsManager.Login(CredentialsManager.GameServiceLoginType, loginResult => {
								if (loginResult) {
									// After a successful login the connection reauthenticates, and
									// the game then reloads from the splash.
									Connection.Instance.Reauthenticate(Singleton<LoadingManager>.Instance.SplashReloadGame);
								} else {
									Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ErrorMessages.AuthenticateFailed);
								}
							});
						},
						() => {
							// facebook
							CredentialsManager.Login(LoginInfoKind.Facebook, loginResult => {
								if (loginResult) {
									Connection.Instance.Reauthenticate(Singleton<LoadingManager>.Instance.SplashReloadGame);
								} else {
									Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_fbConnectFail);
								}
							});
						},
						() => {
							// back
							Singleton<PopupSystem>.Instance.HideLoginChooseTypePopup();
							Open(false);
						}
						);
					}



}

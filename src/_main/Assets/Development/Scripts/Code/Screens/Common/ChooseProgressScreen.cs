/*
 * Keeps the three choice callbacks from Init and shows the other account's user id and gym name.
 * Each button returns to the previous bundle screen and then runs its own callback.
 */
using System;
using Common.Operations.RequestAndResponse;
using UnityEngine;

// Asks which progress to keep when the signed-in account already has another one.
public class ChooseProgressScreen : MMAScreen
{
	[SerializeField]
	private UILabel userIdLabel;
	[SerializeField]
	private UILabel gymNameLabel;

	private Action onKeepCurrent;
	private Action onLoadAccount;
	private Action onCancel;

	public void Init(Action onKeepCurrent, Action onLoadAccount, Action onCancel, GetAccountInfoResponse accountInfo)
	{
		this.onKeepCurrent = onKeepCurrent;
		this.onLoadAccount = onLoadAccount;
		this.onCancel = onCancel;
		// The label reads as the localized prefix, a space, then the id, for example prefix P and
		// id 42 give "P 42".
		userIdLabel.text = I2.Loc.ScriptLocalization.Screens_ChooseProgressScreen.userID + " " + accountInfo.UserId;
		gymNameLabel.text = accountInfo.GymName;
	}

	public void OnKeepCurrent()
	{
		Choose(onKeepCurrent);
	}

	public void OnLoadAccount()
	{
		Choose(onLoadAccount);
	}

	public void OnCancel()
	{
		Choose(onCancel);
	}

	private void Choose(Action action)
	{
		// Going back comes first, so any screen the callback opens comes after it. A null callback
		// only goes back.
		ScreensManager.Instance.OpenPreviousBundleScreen();
		if (action != null)
			action();
	}
}

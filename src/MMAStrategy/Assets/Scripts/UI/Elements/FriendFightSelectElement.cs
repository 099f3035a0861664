/*
 * List row for one friend in a looping list. UpdateData takes a KeyValuePair of the friend
 * relation and a callback taking a user ID, then fills the names, the gym sprite and the online
 * status. Buttons move the row between three challenge states, and UpdateGraphics shows the one
 * widget that matches the current state. OnFightOffline passes the friend's UserId to the
 * callback.
 */
using UnityEngine;
using Common.Operations.DataTransferObjects;
using System;
using System.Collections.Generic;
using Obravel.Logger;
using I2.Loc;

public class FriendFightSelectElement : LoopBaseItem {

	private FriendRelationDTO friendRelation;

	[SerializeField]
	private UILabel onlineStatus;
	[SerializeField]
	private UILabel playerName;
	[SerializeField]
	private UILabel gymName;

	[SerializeField]
	private UIWidget sendRequest;
	[SerializeField]
	private UIWidget respondTo;
	[SerializeField]
	private UIWidget requestSent;

	[SerializeField]
	private UISprite gymSprite;

	private ChallengeState myState;

	private Difficulty difficulty;

	private Action<long> offlineFightCallback;



	public override void UpdateData (object updateData)
	{
		base.UpdateData (updateData);
		// The cast throws if updateData is any other type.
		KeyValuePair<FriendRelationDTO,Action<long>> dataPair = (KeyValuePair<FriendRelationDTO,Action<long>>)updateData;
		offlineFightCallback = dataPair.Value;

		friendRelation = dataPair.Key;
	
		playerName.text = Util.UppercaseFirst(friendRelation.GetFriendInfo().ManagerName);
		gymName.text = Util.UppercaseFirst(friendRelation.GetFriendInfo().GymName);
		// The sprite name is the prefix plus the gym type ID, for example 3 gives
		// "GymPreRenders_3".
		gymSprite.spriteName = "GymPreRenders_"+friendRelation.GetFriendInfo().StorageGymTypeId;

		// Fixed at false, so every row shows the grey offline colour and text with its status
		// sprite disabled.
		bool online = false;

		if(online) {
			onlineStatus.color = new Color32(181, 253, 5, 255);
		}
		else {
			onlineStatus.color = new Color32(103, 103, 103, 255);
		}

		onlineStatus.GetComponentInChildren<UISprite>().enabled = online;
		onlineStatus.text = online != true ? ScriptLocalization.Game_Connection.offline : ScriptLocalization.Game_Connection.online;

	}

	/// <summary>
	/// Only logs, and leaves the challenge state unchanged.
	/// </summary>
	public void OnAcceptFightRequest(){
		Log.i ("OnAccept fight request");
	}

	public void OnDeclineFightRequest(){
		Log.i ("OnDecline fight request");
		SwitchState (ChallengeState.NEUTRAL);
	}

	public void OnSendRequest(){
		Log.i ("OnSend fight request");
		SwitchState (ChallengeState.REQUEST_SENT);
	}

	public void OnFightOffline() {
		// Rows filled without a callback ignore the tap.
		if(offlineFightCallback != null) {
			offlineFightCallback(friendRelation.UserId);
		}
	}



	private void SwitchState(ChallengeState _state){
		myState = _state;
		UpdateGraphics ();
	}

	private void UpdateGraphics(){
		// Each state turns on exactly one of the three widgets. UpdateData does not call this
		// method, so the widgets keep their initial setup until a button changes the state.
		switch (myState) {
		case ChallengeState.NEUTRAL:
			requestSent.gameObject.SetActive(false);
			sendRequest.gameObject.SetActive(true);
			respondTo.gameObject.SetActive(false);
			break;
		case ChallengeState.REQUEST_RECEIVED:
			requestSent.gameObject.SetActive(false);
			sendRequest.gameObject.SetActive(false);
			respondTo.gameObject.SetActive(true);
			break;
		case ChallengeState.REQUEST_SENT:
			requestSent.gameObject.SetActive(true);
			sendRequest.gameObject.SetActive(false);
			respondTo.gameObject.SetActive(false);
			break;
		}
	}


	private enum ChallengeState
	{
		NEUTRAL,
		REQUEST_SENT,
		REQUEST_RECEIVED
	}

}

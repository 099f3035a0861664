/*
 * Shows the gym-vs-gym match type choices as a grid of three big select items, built each time the
 * screen opens. Only Random leads anywhere, to the fight duration screen; Friend and Ranked open
 * the not-ready screen, and every refresh sets the cross panel title.
 */
using System;
using UnityEngine;
using Obravel.Common;
using Common.Operations;
using Common.Operations.RequestAndResponse;

public class GymFightMenu : GridScreen {

	public override void Open(bool shouldAnimate)
	{
		base.Open(shouldAnimate);
		FillGymFightModes();
	}

	private void FillGymFightModes()
	{
		// Each item binds its handler by a method name string, so OnFriend, OnRandom and OnRanked
		// must keep these exact names to stay wired.
		GIBigSelect friend = CreateNewGridItem().GetComponent<GIBigSelect>();
		friend.Init("Friend", new EventDelegate(this, "OnFriend"), MMAScreen_Type.NotReady, "missingPrefabIcon", false, NotificationTypes.NONE, 1f);
		GIBigSelect random = CreateNewGridItem().GetComponent<GIBigSelect>();
		random.Init("Random", new EventDelegate(this, "OnRandom"), MMAScreen_Type.NotReady, "missingPrefabIcon", false, NotificationTypes.NONE, 1f);
		GIBigSelect ranked = CreateNewGridItem().GetComponent<GIBigSelect>();
		ranked.Init("Ranked", new EventDelegate(this, "OnRanked"), MMAScreen_Type.NotReady, "missingPrefabIcon", false, NotificationTypes.NONE, 1f);
	}

	public void OnRandom()
	{
		Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_Duration, true, true, true, true);
	}

	public void OnFriend()
	{
		NavigationBundlesHelper.OpenNotReadyScreen ();
	}

	public void OnRanked()
	{
		NavigationBundlesHelper.OpenNotReadyScreen ();
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen ();
		NavigationPanelHelper.ChangeCrossPanelTitle ("Gym vs gym matchtype", false, null);
	}
}

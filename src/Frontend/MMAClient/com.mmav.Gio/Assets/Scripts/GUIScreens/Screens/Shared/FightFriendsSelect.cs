/*
 * Shows the player's accepted friends in an infinite grid and, on a tap, fetches that friend's
 * fighters to open the friendly fighter select. GetData requests the friends list, keeps relations
 * that have friend info and Accepted status, pairs each with FriendClicked and passes them to the
 * grid's callback. An empty result shows the no-friends section. A latch lets only one fighters
 * request run at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Common.Operations.RequestAndResponse.Interfaces;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;

public class FightFriendsSelect : InfiniteGridScreen
{
#pragma warning disable 0649
    [SerializeField] private UITexture portrait;
    [SerializeField] private GameObject noFriendsSection;
#pragma warning restore 0649
    private readonly List<FriendFightSelectElement> AllFriendsList = new List<FriendFightSelectElement>();
	private bool friendClickLatch;

    public override void Init()
    {
        base.Init();
    }

    public override void GetData(int startPlace, int count, System.Action<List<object>> receivedCallback)
    {
        // gotAllTheData belongs to the base class; once it is set, further page requests return
        // without calling receivedCallback.
        if (gotAllTheData)
            return;

		base.GetData(startPlace, count, receivedCallback);
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
		// startPlace and count are passed only to the base method; the request itself asks for all
		// of this user's friends.
		var dtos = new List<object>();
        CustomNetwork.Operations.FriendsOp.SendRequest(response =>
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
            foreach (var relation in response.GetList())
                if (relation.GetFriendInfo() != null && relation.Status == (byte)FriendStatus.Accepted)
                    dtos.Add(new KeyValuePair<FriendRelationDTO, System.Action<long>>(relation, FriendClicked));

            receivedCallback(dtos);
            noFriendsSection.gameObject.SetActive(!dtos.Any());
        }, new FriendsRequest(AccountState.User.Id),
            errorCode =>
            {
                Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
                OperationErrorHandler.SimpleMessageShowPopup(errorCode, Close);
            }
        );
    }

    private void FriendClicked(long userid)
    {
		// Taps are dropped while a request is pending. The latch is cleared in both the success
		// and the error callbacks, including the case where the friend has no fighters.
		if (friendClickLatch)
			return;
		friendClickLatch = true;
		var userFighters = new List<FighterSimpleDTO>();
		CustomNetwork.Operations.FriendsFightersOp.SendRequest(response =>
		{
			friendClickLatch = false;
			userFighters = response.GetFighters().ToList();
			if (userFighters.Count == 0)
			{
				Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.friends_noFighters);
				return;
			}
			var fighterInfos = new Dictionary<long, FighterInfo>();
			var bundle = mmaManager.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_FriendlyFighterSelect) as FighterSelectFriendly;

			// Dictionary.Add throws on a repeated id, so every fighter in the response must have a
			// distinct Id.
			userFighters.ForEach(x => fighterInfos.Add(x.Id, new FighterInfo(x)));
			bundle.Init(fighterInfos);
		}, new FriendsFightersRequest(new long[] { userid }),
			errorCode =>
			{
				OperationErrorHandler.SimpleMessageShowPopup(errorCode);
				friendClickLatch = false;
			}
		);
	}

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.friendlyFight, false);
    }

    public void OnAddFriends()
    {
        Log.w("Add friends pressed");
    }

    public void GoToFriends()
    {
        mmaManager.OpenNewBundleScreen(MMAScreen_Type.Social_Friends);
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.friends, false);
    }
}

/*
 * Finds a gym-vs-gym opponent for the player's chosen fighters and starts the fight. Init stores
 * the lineup and starts a lookup, which hides this screen behind a cancellable loading popup until
 * the opponent response fills the fighter table and reopens it. Fight first loads extra data for
 * the opponent's fighters, then requests a challenge, loads the arena and hands both lineups and
 * the challenge id to the fight screen. Next opponent repeats the lookup.
 */
using System.Collections.Generic;
using Assets.Scripts.User;
using UnityEngine;
using Obravel.Logger;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;

public class GymFightOpponentFound : FightOpponentFound
{
	/// <summary>
	/// The player's own lineup as id and info pairs, set by Init; its keys are the ids sent when
	/// starting the challenge.
	/// </summary>
	private List<KeyValuePair<long,FighterInfo>> fighters;
    /// <summary>
    /// The opponent lineup, cleared and rebuilt on each successful lookup so only the latest
    /// opponent's fighters remain.
    /// </summary>
    private List<KeyValuePair<long, FighterInfo>> opponentsFighers = new List<KeyValuePair<long, FighterInfo>>();

    private long opponentId;

	/// <summary>
	/// Copies the dictionary into a list in its enumeration order, which is the order the ids are
	/// later sent in.
	/// </summary>
	public void Init(Dictionary<long, FighterInfo> _fighters)
	{
		fighters = new List<KeyValuePair<long, FighterInfo>>();
		foreach (var fighter in _fighters)
		{
			fighters.Add(new KeyValuePair<long, FighterInfo>(fighter.Key, fighter.Value));
		}
		LookForOpponent ();
		FighterTable = GameObject.Instantiate(FighterTablePrefab.gameObject).GetComponent<FighterInfoTable>();
		FighterTable.transform.SetParent(transform, false);
		FighterTable.transform.localScale = new Vector3(1f, 1f, 1f);
		base.Init ();
	}
	
	private void HideLoadingPopup()
	{
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.2f);
		Singleton<ScreensManager>.Instance.OpenCurrentNavigationPanel();
	}
	
	private void LookForOpponent()
	{
		// The screen and navigation panel close while searching; the success callback reopens
		// both, and the error path returns to the previous screen instead.
		Close();
		if (Singleton<ScreensManager>.Instance.CurrentNavigationPanel != null)
			Singleton<ScreensManager>.Instance.CurrentNavigationPanel.Close(false);
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation("Looking for opponents", CancelLookingForOpponent);
		CustomNetwork.Operations.GetGymVsGymOpponentOp.SendRequest(OnRequestFightSucceed,
			new GetGymVsGymOpponentRequest(),
			errorCode => OperationErrorHandler.SimpleMessageShowPopup(errorCode,
			() =>
			{
				Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
				Singleton<ScreensManager>.Instance.OpenCurrentNavigationPanel();
			}));
	}
	
	private void OnRequestFightSucceed(GetGymVsGymOpponentResponse data)
	{
        Log.i("[GymFightOpponentFound] GetGymVsGymOpponentRequest succede");
        // Kept for the challenge request, which names the opponent by this id.
        opponentId = data.UserId;        

        opponentsFighers.Clear();
        foreach (var f in data.GetFighters())
        {
            opponentsFighers.Add(new KeyValuePair<long, FighterInfo>(f.Id, new FighterInfo(f)));
        }

		FighterTable.FillGymData (data);
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.2f);
		Singleton<ScreensManager>.Instance.OpenCurrentNavigationPanel();
		Singleton<ScreensManager>.Instance.CurrentScreen.Open(false);
		FighterTable.GetComponent<Animator>().SetTrigger("enter");
	}
	
	private void CancelLookingForOpponent()
	{
		StopAllCoroutines();
		Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
		HideLoadingPopup();
	}

	public void OnFight()
    {
        // The opponent's fighters need extra data loaded before the challenge can start;
        // DTOSLoaded is passed as the success callback for that load.
        Singleton<GymManager>.Instance.Gym.BatchLoadAdditionals(opponentsFighers, DTOSLoaded, errorCode => OperationErrorHandler.MessagePopupWithScreenBack(errorCode), false);
	}
	
	private void DTOSLoaded()
    {
		Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.LoadingScene, true, false, true, true);
		Singleton<ScreensManager>.Instance.CloseAllNavigationPanels();
        CustomNetwork.Operations.StartGymVsGymChallengeOp.SendRequest((response) =>
        {
            Singleton<LoadingManager>.Instance.LoadFightScene(FightEnviromentScene.Arena1, delegate
                {
                   Log.i("[GymFightOpponentFound] StartGymVsGymChallengeRequest succede");
                    // The arena scene finishes loading before the fight screen is opened and given
                    // both lineups and the server's challenge id.
                    var menu = (GymVsGymFight)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_Fight, true, false, true, false);
      			  menu.Init(fighters, opponentsFighers, response.ChallengeId);
      			  Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.GVSG, false);
                });
        } , new StartGymVsGymChallengeRequest(Singleton<GymManager>.Instance.Gym.ChossenGymId, GetSelectedFighters(), this.opponentId),
            errorCode => OperationErrorHandler.MessagePopupWithScreenBack(errorCode));
	}

    private long[] GetSelectedFighters()
    {
        // For example, three stored fighters give an array of their three ids in list order.
        long[] d = new long[this.fighters.Count];
        for (int x = 0; x < this.fighters.Count; x++)
        {
            d[x] = fighters[x].Key;
        }

        return d;
    }

	#region Callback
	
	public void OnNextOpponent()
	{
		LookForOpponent ();
	}
	
	public override void RefreshScreen ()
	{
		NavigationPanelHelper.ChangeCrossPanelTitle(string.Empty, true);
	}
	#endregion
}

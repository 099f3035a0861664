/*
 * Runs the timed round-end and match-end sequences of a gym-versus-gym fight. It coordinates the
 * avatar handler, the widget handler and the GymVsGymFight component, which must all sit on the
 * same object and be fetched by Init before any coroutine runs. RoundOver marks the loser's widget
 * and records whether this is the last round or an ace. AnimateRoundResult then reads those flags
 * to decide what the fight does next. AnimateWinUI plays the final winner and loser animation and
 * opens the result screen with the rewards.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using I2.Loc;
using UnityEngine;

public class GVSG_SequenceHandler : MonoBehaviour {

	#region FIELDS
	private GVSG_AvatarHandler avatarHandler;
	private GVSG_WidgetHandler widgetHandler;

	private GymVsGymFight fightHandler;

	private bool isLastRound;
	private bool isAce;

	#endregion

	public void Init(){
		avatarHandler = GetComponent<GVSG_AvatarHandler>();
		widgetHandler = GetComponent<GVSG_WidgetHandler>();
		fightHandler = GetComponent<GymVsGymFight>();
	}
	#region ANIMATIONS

	/// <summary>
	/// winCheck == 1 means the player's grid won. The loser grid drops from y 440 to -1080 in about
	/// one second. The winner's widgets play "win", and the winner grid is laid out horizontally
	/// and eased to y 0.
	/// </summary>
	public IEnumerator AnimateWinUI(byte winCheck, IEnumerable<CountableItemDTO> reward){
		yield return new WaitForSeconds(3f);

		GetComponent<Animator>().SetTrigger("vanish");
		avatarHandler.PopAvatars(2,2);

		foreach(ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
			ps.SetEmissionRate(0);
		
		yield return new WaitForSeconds(1.5f);
		GetComponent<Animator>().enabled = false;

		UIGrid winner;
		UIGrid loser;

		if(winCheck == 1){
			winner = widgetHandler.GetPlayerGrid();
			loser = widgetHandler.GetOpponentGrid();
			winner.pivot = UIWidget.Pivot.TopLeft;
		} else {
			loser = widgetHandler.GetPlayerGrid();
			winner = widgetHandler.GetOpponentGrid();
			winner.pivot = UIWidget.Pivot.TopRight;
		}

		// Only an opponent winner is shifted 65 units left, to go with its TopRight pivot.
		float winnerX = winner == widgetHandler.GetOpponentGrid() ? winner.transform.localPosition.x - 65 : winner.transform.localPosition.x;
		float loserX = loser.transform.localPosition.x;

		float centerProgress;
		float dropProgress = 0;
		while(dropProgress < 1){
			dropProgress += Time.deltaTime * 1;
			loser.transform.localPosition = new Vector3(loserX, Mathfx.Coserp(440,-1080,dropProgress), 0);
			yield return new WaitForEndOfFrame();
		}

		winner.arrangement = UIGrid.Arrangement.Horizontal;
		winner.Reposition();
		centerProgress = 0;

		float currentY = winner.transform.localPosition.y;
		foreach(GymVSGymFighterWidget wid in widgetHandler.GetWidgets(winCheck == 1)){
			wid.GetComponent<Animator>().SetTrigger("win");
			wid.UpdateGlowAnchors ();
		}

		yield return new WaitForSeconds(0.7f);
		while(centerProgress < 1){
			centerProgress += Time.deltaTime * 1;
			winner.transform.localPosition = new Vector3(winnerX, Mathfx.Sinerp(currentY, 0, centerProgress), 0);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(1.5f);

        winner.GetComponent<TweenAlpha>().Toggle();
		fightHandler.SwitchToGroupPhoto(winCheck == 1);

		GVSG_Result result = (GVSG_Result)ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Gym_Result, true, true, false, false);
		int goldRew = 0;
		int popRew 	= 0;
		int tokRew 	= 0;
		int rankRew = 0;

		// Reward entries are matched by item id: 1000 sets gold, 1002 popularity, 1001 tokens and
		// 1005 rank. Other ids are ignored, and a repeated id keeps its last count.
		foreach (CountableItemDTO cid in reward)
		{
			switch (cid.BaseItemId)
			{
				case 1000:goldRew 	= cid.Count; break;
				case 1002:popRew 	= cid.Count; break;
				case 1001:tokRew 	= cid.Count; break;
				case 1005:rankRew	= cid.Count; break;
			}
		}

		result.InputReward(goldRew,popRew,tokRew,rankRew, true);
		result.SetCloseCallback(fightHandler.OnClose);
		result.SetResult(); 

	}

	/// <summary>
	/// The loser is searched for among the losing side's widgets. If it is missing, a popup is
	/// shown and the fight request is sent again instead of advancing the round.
	/// </summary>
	public IEnumerator RoundOver(bool userWon, long loserID, bool lastRound, bool ace){
		isLastRound = lastRound;
		isAce = ace;
		GymVSGymFighterWidget lWid = widgetHandler.GetWidgets(!userWon).Find(o => o.Fighter.ID == loserID);
		if (lWid == null)
		{
			PopupSystem.Instance.ShowMessagePopup(ScriptLocalization.Game_Popup.gvsgCrazy, () =>
			{
				fightHandler.PostFightRequest();
			});
			yield break;
		}
		if (lWid.Fighter == null)
		    yield return 0;
		lWid.Defeated();
		fightHandler.RoundOver(isLastRound);
		yield return new WaitForSeconds(1.5f);
		fightHandler.UpdateState(userWon ? GymVsGymState.ROUND_WON : GymVsGymState.ROUND_LOSS);
	}

	/// <summary>
	/// A user loss fades the player's avatar. Because the waits below let a later RoundOver change
	/// isLastRound, the flag is checked again after each wait. isAce is cleared so that Ace runs
	/// only once.
	/// </summary>
	public IEnumerator AnimateRoundResult(bool userWon){
		StartCoroutine(avatarHandler.FadeToBlack(!userWon));

		fightHandler.UpdateScoreVisuals(userWon);

		if(isLastRound) yield break;
		if(isAce){
			isAce = false;
			fightHandler.Ace();
			yield break;
		}

		yield return new WaitForSeconds(0.5f);

		if(isLastRound) yield break;
		fightHandler.CheckMatchPoint();
		fightHandler.CheckMatchPoint();

		yield return new WaitForSeconds(1.5f);

		if(isLastRound) yield break;
		if(userWon){
			fightHandler.ConfirmChoice();
			fightHandler.UpdateState(GymVsGymState.OPPONENT_CHOOSING);
			fightHandler.UpdateRoundCounter();
		}
		else fightHandler.UpdateState(GymVsGymState.USER_CHOOSING);
	}

	#endregion
}

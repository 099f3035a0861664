/*
 * Plays a fight between the player's fighter and an opponent in the arena, from a fight DTO or a
 * tutorial FakeFight. SetFight must run before Init, because it builds fightData, both
 * ParticipantData objects and winnerID, and Init reads them. Init places the two models and then
 * plays the intro. ShowVersusScreen starts StartFight four seconds later, and StartFight runs
 * PlayRound for the round at roundNum. Each round ends in EndRound, which opens a round breakdown
 * whose continue action is NextRound, runs the tutorial completion action, or shows the result and
 * reward screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using System;
using Common.Enums;
using Common.Types;
using Obravel.Logger;
using I2.Loc;
using Assets.Scripts.User;

public class Fight : MonoBehaviour
{
	
#region const
	/// <summary>
	/// Only the second argument of the localized round label. The number of rounds played comes
	/// from fightData.FightRounds.Count.
	/// </summary>
	private const int MaxRounds = 3;
#endregion
	#region var

	public ArenaCameraManager arenaCameraManager;

	[SerializeField]
	public FightAnimationController fightController;

	[SerializeField]
	public FighterMaterialUpdate FightersMaterialUpdater;
	/// <summary>
	/// Reads the outfitter's object on each access, so it returns whatever OutfitFighters last
	/// created.
	/// </summary>
	public GameObject PlayerFighter {
		get {
			return GetComponent<ArenaFighterOutfitter> ().PlayerFighterObject;
		}
	}

	public GameObject OpponentFighter {
		get {
			return GetComponent<ArenaFighterOutfitter> ().OpponentFighterObject;
		}
	}

	/// <summary>
	/// Parents both models under FightersOffset, two units apart and facing each other. The first
	/// sits at x=-1 turned 90°, the second at x=+1 turned -90°, and the floor camera follows the
	/// first.
	/// </summary>
	private void SetupFighters( GameObject fighter, GameObject challenger) {
		fighter.name = "Fighter 1";
		challenger.name = "Fighter 2";
						
		fighter.transform.SetParent(FightersOffset);
		challenger.transform.SetParent(FightersOffset);

		fighter.transform.localScale = new Vector3 (1f,1f,1f);
		fighter.transform.localPosition = new Vector3 (-1f,0f,0f);
		fighter.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);

		challenger.transform.localScale = new Vector3 (1f,1f,1f);
		challenger.transform.localPosition= new Vector3 (1f,0f,0f);
		challenger.transform.localEulerAngles= new Vector3 (0f, -90f, 0f);
		
		Singleton<FightManager>.Instance.arenaCameraManager.SetFloorCamTarget(fighter.transform);
	}
	/// <summary>
	/// The left side is the challenger passed to SetFight and the right side is the opponent.
	/// </summary>
	protected ParticipantData leftFighterData;
	protected ParticipantData rightFighterData;
	protected long leftFighterID;
	protected long rightFighterID;
	protected FightArenaFight fightScreen;
	/// <summary>
	/// Zero-based index into fightData.FightRounds for the round being played. EndRound increments
	/// it and ResultAfterSkip jumps it to the last round.
	/// </summary>
	protected int roundNum;
	protected long clientFighterID;
	/// <summary>
	/// Set from the DTO result in SetFight, or to 1 or 2 in the tutorial movie. A tie leaves it
	/// unchanged, which is 0 on a fresh component.
	/// </summary>
	protected long winnerID;
	public FightData fightData = new FightData();
	protected string opponentOldRecord;
	protected string fighterOldRecord;
	/// <summary>
	/// Handle to the running PlayRound coroutine, kept so it can be stopped before showing a
	/// breakdown or ending a round.
	/// </summary>
	private Coroutine fightCoroutina;
	private List<CountableItemDTO> customReward;
	[SerializeField]
	private AudioContainerFight container;
	[SerializeField]
	private Transform FightersOffset;

	private RoundOverMessage rom;
	private float WaitMoveDurationSeconds;
	private bool isCampaign;
	/// <summary>
	/// Blend time handed to PerformMove for each step.
	/// </summary>
	private float BlendAnimDuration = 0.1f;
		
	/// <summary>
	/// Rounded to a whole number only when the reward screen is filled.
	/// </summary>
	private double trophyChange;


	#endregion

	#region Fight logic


	/// <summary>
	/// Any nonzero _isCampaign marks a campaign fight, and only the value 2 passes true as
	/// OutfitFighters' third argument. The intro starts at once if the challenger's additional DTO
	/// is present, or else after the gym loads it. On a load error a popup shows, and closing it
	/// shows a second popup that returns to the main screen.
	/// </summary>
	public virtual void Init(FighterInfo challengerInfo , List<CountableItemDTO> _customReward, byte _isCampaign = 0) {
		isCampaign = _isCampaign > 0; 
		var v = GetComponent<ArenaFighterOutfitter> ();
		v.OutfitFighters (challengerInfo.fighterSimpleDTO, rightFighterData.FighterInfo.fighterSimpleDTO, _isCampaign == 2);
		SetupFighters( v.PlayerFighterObject, v.OpponentFighterObject);
		FightersMaterialUpdater.Init (v.PlayerFighterObject.transform, v.OpponentFighterObject.transform);
		Singleton<AudioManager>.Instance.AssignAudioContainerFight (container);
		customReward = _customReward;


			if (challengerInfo.fighterAdditionalDTO == null) {
				Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(challengerInfo, () => {
					PreStartFight();
				}, (errorCode) => {
					OperationErrorHandler.SimpleMessageShowPopup(errorCode, () => {
						OperationErrorHandler.SimpleMessageShowPopup(errorCode, ReturnToMain);
					});
				});
			} else {
				PreStartFight();
			}
	}

	/// <summary>
	/// For a campaign fight the opponent's label is the name of its campaign tier, so
	/// rightFighterData.FighterInfo must then be a CampaignFighterInfo. Otherwise the label is the
	/// opponent's association.
	/// </summary>
	private void PreStartFight() {
		string association;
		if (isCampaign) {
			association = Obravel.Storage.Storage.GetGrid<CampaignTiersGSI>().Get(((CampaignFighterInfo)rightFighterData.FighterInfo).tierID).Name;
		}
		else {
			association = rightFighterData.FighterInfo.fighterSimpleDTO.Association;
		}
		Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.INTROPLAYER);
		Singleton<FightManager>.Instance.arenaCameraManager.FeedNames(leftFighterData.FirstName+" "+leftFighterData.LastName, rightFighterData.FirstName+" "+rightFighterData.LastName, Util.UppercaseFirst(leftFighterData.FighterInfo.fighterSimpleDTO.Association), Util.UppercaseFirst(association));
		Singleton<FightManager>.Instance.arenaCameraManager.ListenInterupClick();
		// Hands both models to the animation controller before any round can perform moves.
		fightController.Initialize (PlayerFighter, OpponentFighter);
	}
	
	public void ShowVersusScreen() {
		// This local variable hides the fightScreen field, so the field is only set in StartFight
		// and StartTutorialFight.
		FightArenaVersus fightScreen = (FightArenaVersus) Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Versus);;
		
		fightScreen.Init(leftFighterData,fighterOldRecord,rightFighterData,opponentOldRecord);
		// Invoke finds the method by its name as a string, so renaming StartFight breaks this call
		// without a compile error. EndRound's CancelInvoke also cancels it.
		Invoke("StartFight", 4.0f);
	}
	
#region Show Fight Screens
	protected void StartFight() {
		fightScreen = (FightArenaFight) Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Fight,true,false);

		fightScreen.Init(leftFighterData,rightFighterData,PlayerFighter, OpponentFighter);
		
		Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD);
		Singleton<AudioManager>.Instance.TransitionToSituation (AudioSituation.FIGHT);
		// Rounds are prepared against the client fighter's ID before the first PlayRound uses
		// them.
		fightController.SetupRounds(fightData, clientFighterID);
		fightCoroutina = StartCoroutine(PlayRound());
	}

	public void StopFight(){
		// StopAllCoroutines already stops fightCoroutina, and OnDestroy also calls this method.
		StopAllCoroutines ();
		if(fightCoroutina != null) StopCoroutine(fightCoroutina);
	}
	/**
	 * Starts the next round.
	 * 
	 * Playes round next to end
	 */
	public void NextRound() {
		Singleton<AudioManager>.Instance.TransitionToSituation (AudioSituation.FIGHT);
		// Runs as the breakdown's continue action, after EndRound has already incremented
		// roundNum, so PlayRound plays the following round.
		Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen (true);
		fightCoroutina = StartCoroutine(PlayRound());
	}
	#endregion
	#region Show others screens 
	/// <summary>
	/// Whole-match breakdown opened from the result screen. It uses the match totals and false,
	/// with ReturnToMain as the action, where EndRound's per-round breakdown uses true and
	/// NextRound.
	/// </summary>
	public void DisplayBreakdown() {
		if (fightCoroutina != null) {
			StopCoroutine(fightCoroutina);
		}
		FightArenaBreakdown breakdownScreen =(FightArenaBreakdown) Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Breakdown);
		breakdownScreen.InitWithValues(
			leftFighterData.MatchBreakdown,
			rightFighterData.MatchBreakdown, 
			GetCurrentRoundLabel(),
			GetTimeString(fightData.TotalFightTime),
			false, ReturnToMain);
		
		Singleton<AudioManager>.Instance.TransitionToSituation (AudioSituation.FIGHTMENUS);
	}	

	public void ReturnToMain() {
		Singleton<FightManager>.Instance.ReturnToMain ();
	}

	#endregion
#endregion
#region Fighting logic
	
	/// <summary>
	/// Each step starts its move and waits half its duration. Any critical hit and the stat updates
	/// land at that midpoint, then the step waits the other half. After the last step the coroutine
	/// waits until both fighter widgets report ReadyForFinish, picks the round-over message, stops
	/// the clock and calls EndRound two seconds later.
	/// </summary>
	public IEnumerator PlayRound()
	{	
		// The fight screen may still be building its fighter widgets, and the lines below use
		// them.
		yield return new WaitUntil(()=>fightScreen.leftFighter != null && fightScreen.rightFighter != null);
		
		Singleton<AudioManager>.Instance.TransitionToSituation (AudioSituation.FIGHT);
		fightScreen.SetInitialText(roundNum);
		// Adding 0.5 before truncating rounds the configured time to the nearest second, for
		// example 179.6 becomes 180.
		int roundStorageTime = (int)(Storage.GetGrid<ConfigGSI>().Get(ConfigTypes.round_max_time).Value + 0.5f);
		fightScreen.InitClock(roundStorageTime);
		fightController.Reset ();
		fightScreen.leftFighter.ResetGUI();
		fightScreen.rightFighter.ResetGUI();
		yield return new WaitForSeconds(0.5f);
		// Ends the round if fightData was cleared during the half-second wait.
		if(fightData == null) {
			yield break;
		}
		fightScreen.StartClock(roundStorageTime);
		Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.ROUND);
		float totalMovesDuration = 0f;
		Log.i("[Fight] Start Round - Storage time - {0}, DTO time - {1}", roundStorageTime, fightData.FightRounds[roundNum].FightLengthSeconds);
		for(int i = 0; i < fightData.FightRounds[roundNum].FightSteps.Count; i++)
		{
			// This holds only for the final step of the final round.
			if(roundNum == fightData.FightRounds.Count-1 && i == fightData.FightRounds[roundNum].FightSteps.Count-1)
			{
				// Values 2 and 3 are the ones the switch below shows as KO and TKO. They get slow
				// motion and the top camera for the finishing move.
				if(fightData.WinTypeId == 2 || fightData.WinTypeId == 3) {
				    Time.timeScale = 0.45f;
					Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.TOP);
				}
			}
			FightSteps step = fightData.FightRounds[roundNum].FightSteps[i];
			Log.i("[Fight] PlayMove: {0}, Duration - {1}", i, step.MoveDuration);
			this.fightController.PerformMove (roundNum, i, BlendAnimDuration);
			// WaitForSeconds runs on scaled time. At timeScale 0.45, half of a 1-second move (0.5
			// s) lasts about 1.1 real seconds.
			yield return new WaitForSeconds(step.MoveDuration/2);
			if (step.MoveOutcome == "Crit")
			{
				CritHit();
			}
			UpdateFighters(step.FightStepStats);
			if(i == fightData.FightRounds[roundNum].FightSteps.Count - 1 && fightData.FightRounds.Count-1 == roundNum)
			{
				// Outside the tutorial, the final move's group decides the ragdoll. Groups 2, 3, 7
				// and 8 always trigger it, and group 1 only on a KO or TKO. In the tutorial any
				// decided winner triggers it.
				if(!Singleton<TutorialManager>.Instance.isTutorial)
				{ // i do not break tutorial one hit by giving submission

					var submissionId = fightData.fightDTO.GetRound(roundNum).GetStep(i).StorageMoveId;
					byte moveGroupId = Storage.GetGrid<MoveGSI>().Get(submissionId).MoveGroupId;

					if(((fightData.WinTypeId == 2 || fightData.WinTypeId == 3) && moveGroupId == 1)
						|| (moveGroupId == 2 || moveGroupId == 3 || moveGroupId == 7 || moveGroupId == 8) ) //KO Submmision
					{
						// The argument is true when the client fighter did not win.
						fightController.ActivateRigid(winnerID != clientFighterID);
					}
				}else if( winnerID != 0)
				{
					fightController.ActivateRigid(winnerID != clientFighterID);

				} 

				fightController.StopMatchCalibration();
				// The rest of the final move plays at 0.8 speed until PlayRound resets it to 1.
				Time.timeScale = 0.8f;
				
			}
			yield return new WaitForSeconds(step.MoveDuration/2 + WaitMoveDurationSeconds);
			// Only used in the end-of-round log line.
			totalMovesDuration += step.MoveDuration;
		}
		while (!fightScreen.leftFighter.ReadyForFinish || !fightScreen.rightFighter.ReadyForFinish)
		{
			yield return new WaitForEndOfFrame ();		
		}
		Time.timeScale = 1f;
		Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD);
		// Any round before the last, or a fight with WinTypeId 4, shows time-up. On the last
		// round, values 1 to 3 pick submission, KO or TKO, and any other value leaves rom as it
		// was.
		if(fightData.FightRounds.Count - 1 > roundNum || fightData.WinTypeId == 4)
		{
			rom = ScreenElementsHelper.GetRoundOverMessage(RoundOverType.TIME_UP);

		}else if(fightData.FightRounds.Count - 1 == roundNum)
		{
			switch(fightData.WinTypeId)
			{
			case 1:
				rom = ScreenElementsHelper.GetRoundOverMessage(RoundOverType.SUBMISSION);
				break;
			case 2:
				rom = ScreenElementsHelper.GetRoundOverMessage(RoundOverType.KO);
				break;
			case 3:
				rom = ScreenElementsHelper.GetRoundOverMessage(RoundOverType.TKO);
				break;
			}
		}
		
		fightScreen.StopClock ();
		yield return new WaitForSeconds(2f);
		Log.i("[Fight] End Round - move duration {0}", totalMovesDuration);
		EndRound ();
	}


	/// <summary>
	/// Called when watching is skipped, for example from the drawer's exit confirmation. The skip
	/// is reported to analytics only while the clock is still running. roundNum then jumps to the
	/// last round, so EndRound goes straight to the result or the tutorial action.
	/// </summary>
	public void ResultAfterSkip()
	{
		if (!fightScreen.isClockStoped) 
		{
			Dictionary<string, float> data = new Dictionary<string, float>();
			if(leftFighterData != null) data.Add("challenger", leftFighterData.ID);
			if(rightFighterData != null) data.Add("opponent", rightFighterData.ID);
			data.Add("round", roundNum);
			AnalyticsAggregator.RegisterCustomEvent("fight:skipWatching", data);
		}
		roundNum = fightData.FightRounds.Count - 1;
		Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD);
		EndRound ();
	}



	
	/// <summary>
	/// Outside the tutorial each side's stats are found by fighter ID, and List.Find gives the
	/// default value when no entry matches. The tutorial takes the first two entries by position
	/// instead.
	/// </summary>
	private void UpdateFighters(List<FightStepStats> statsList)
	{
		FightStepStats leftStats, rightStats;
		if(!Singleton<TutorialManager>.Instance.isTutorial)
		{
	    	leftStats = statsList.Find(item => item.FighterID == leftFighterID);
    		rightStats = statsList.Find(item => item.FighterID == rightFighterID);
		}else
		{
			leftStats = statsList[0];
			rightStats = statsList[1];
		}
		
	    fightScreen.leftFighter.UpdateStats(leftStats, uiActive);
	    fightScreen.rightFighter.UpdateStats(rightStats, uiActive);
	}

#endregion

#region ScreenUpdates

	private string GetTimeString(int seconds)
	{
		return FighterParser.IntToMMSS(seconds);
	}

	/// <summary>
	/// Resets time scale, stops all coroutines and cancels pending Invoke calls before choosing
	/// what comes next. For a round that is not the last, the breakdown label and length are read
	/// before roundNum is incremented, so they describe the round that just ended.
	/// </summary>
	private void EndRound() {
		Time.timeScale = 1f;
		StopAllCoroutines ();
		CancelInvoke ();
		if(rom != null)
		{
			rom.Destroy();
		}

		if (fightCoroutina != null) {
			StopCoroutine(fightCoroutina);
		}
		if (roundNum < fightData.FightRounds.Count - 1) 
		{
		    FightArenaBreakdown breakdownScreen =(FightArenaBreakdown) Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Breakdown);
			breakdownScreen.InitWithValues(
				leftFighterData.RoundsBreakdown[roundNum],
				rightFighterData.RoundsBreakdown[roundNum], 
				GetCurrentRoundLabel(),
				GetTimeString(fightData.FightRounds[roundNum].FightLengthSeconds),
				true,
				NextRound);
			roundNum++;
		} 
		else if (Singleton<TutorialManager>.Instance.isTutorial) {
			if(completeFightAction != null) {
				completeFightAction();
			}
		}
		else {
			ShowResult();
		}
	}
	
	/// <summary>
	/// The score lists each round as red score then blue score, so rounds 10-9 and 9-10 give
	/// "(10-9) (9-10) ". A tie leaves winnerID at 0, so the loss sound plays unless clientFighterID
	/// is 0.
	/// </summary>
	private void ShowResult() {
		Singleton<AudioManager>.Instance.TransitionToSituation (AudioSituation.FIGHTMENUS);

		FightArenaResult arenaResultScreen = (FightArenaResult)Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Result);

		arenaResultScreen.SetResult(winnerID == clientFighterID, fightData.WinTypeId);
		arenaResultScreen.FighterName.text = leftFighterData.FirstName+" "+leftFighterData.LastName;
		string score = string.Empty;
		foreach (var round in fightData.fightDTO.GetRounds ()) {
			score += string.Format ("({0}-{1}) ", round.RedScore, round.BlueScore);
		}

		arenaResultScreen.Score.text = score;
		arenaResultScreen.ResultCondition.text = string.Format(ScriptLocalization.Game_Fight.winBy,fightData.WinType) + " " + string.Format(ScriptLocalization.Game_Fight.round, 1 + roundNum, MaxRounds);
		if(isCampaign) {
			arenaResultScreen.CampaignRecord(winnerID == clientFighterID);
		}
		else {
			// Outside campaigns the fighter is looked up among the gym's owned fighters by ID, so
			// leftFighterData must describe an owned fighter.
			arenaResultScreen.UpdateRecord(Singleton<GymManager>.Instance.Gym.GetOwnedFighter(leftFighterData.ID).fighterSimpleDTO.GetProfessionalRecordStrings());
		}
		arenaResultScreen.SetButtonAction(DisplayBreakdown);

		if (winnerID == clientFighterID)
		{
			Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.WIN);
		}
		else
		{
			Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.LOST);
		}
		StartCoroutine(WaitAndShowReward(arenaResultScreen));
		Singleton<GymManager>.Instance.UpdateData();
	}
	
	private string GetCurrentRoundLabel() {
		return string.Format (ScriptLocalization.Game_Fight.round, 1 + roundNum, MaxRounds);
	}
	
#endregion
	
	/// <summary>
	/// The switch maps base item 1002 to gold, 1000 to honor and 1001 to xp. A repeated item
	/// overwrites the earlier count instead of adding to it. Mathf.RoundToInt rounds halves to
	/// even, so a trophy change of 2.5 shows as 2. customReward comes from Init.
	/// </summary>
	IEnumerator WaitAndShowReward(FightArenaResult arenaResultScreen) {
		int honor = 0;
		int gold = 0;
		int xp = 0;
		
		foreach(CountableItemDTO item in customReward) {
			switch(item.BaseItemId) {
			case 1002:
				gold = item.Count;
				break;
			case 1000:
				honor = item.Count;
				break;
			case 1001:
				xp = item.Count;
				break;
			}
		}

		arenaResultScreen.InputReward(honor, gold, xp, Mathf.RoundToInt((float)trophyChange), winnerID == clientFighterID);

		yield break;
	}

	/// <summary>
	/// Shakes every object tagged CameraShaker, and each of them must carry a CameraShaker
	/// component.
	/// </summary>
	private void CritHit(){
		fightScreen.OnCritical ();
		GameObject[] gos =null;
		gos = GameObject.FindGameObjectsWithTag("CameraShaker");
		foreach(GameObject s in gos)
		{
			s.GetComponent<CameraShaker>().Shake();
		}
	}


	#region MovieFight

	/**
	 * Sets the data for the fight.
	 */
	public bool SetFight(FighterInfo challenger, FighterInfo opponent, FightDTO data, double _trophyChange, bool replay) {
		isReplay = replay;
		// Replaces any earlier data with a new FightData, then fills its rounds. A red result
		// makes the challenger the winner and a blue result the opponent. It always returns true.
		fightData = new FightData(data);
		opponentOldRecord = opponent.fighterSimpleDTO.GetProfessionalRecordString();
		fighterOldRecord = challenger.fighterSimpleDTO.GetProfessionalRecordStringModified(data.FightResult);

		clientFighterID = challenger.ID;
		trophyChange = _trophyChange;

		switch ((FightResult)data.FightResult) {
		case FightResult.RedWinner: 
			winnerID = challenger.ID;
			break;
		case FightResult.BlueWinner: 
			winnerID = opponent.ID;
			break;
		case FightResult.Tie:
			break;
		}

		SetFightRounds(data, challenger.ID, opponent.ID);
		SetFighters(data, challenger, opponent);
		return true;
	}

	/**
	 * Parses the fight rounds. 
	 */
	private void SetFightRounds(FightDTO data, long challengerId, long opponentId) {
		// Adds one FightRounds per DTO round, in the DTO's order, to the list that SetFight has
		// just recreated.
		foreach (FightRoundDTO round in data.GetRounds()) {
			FightRounds fightRounds = new FightRounds(round, data, challengerId, opponentId);
			fightData.FightRounds.Add(fightRounds);
		}
	}

	/**
	 * Sets all the data for the fighters.
	 */
	private void SetFighters(FightDTO data, FighterInfo challengerId, FighterInfo opponentId) {
		// Caches both IDs so UpdateFighters can match each step's stats to a side.
		leftFighterData = new ParticipantData(data, challengerId);
		rightFighterData = new ParticipantData(data, opponentId);
		leftFighterID = leftFighterData.ID;
		rightFighterID = rightFighterData.ID;
	}
	#endregion

#region Tutorial
	/**
	 * Replay the tutorial at the beginning of the game.
	 */
	
	public void StartTutorialMovie(FakeFight fakeFight, Action completeFightAction, bool redWins) {
		// Passes movie as true, so the clock starts one second later through SetupMovieClock.
		// Winner 1 is the red side and 2 the blue side, matching the fake fighter IDs set here.
		StartTutorialFight(fakeFight, completeFightAction, true, true);
		fakeFight.leftFighterID = 1;
		fakeFight.rightFighterID = 2;
		if(redWins) {
			winnerID = 1;
		}
		else {
			winnerID = 2;
		}
		Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.TRAVEL, true);
		Singleton<FightManager>.Instance.arenaCameraManager.SetLockCamera(true);
		Invoke("StartTutorialFight", 0.5f);
		// The UI and the camera lock stay in place until ShowUI runs 28 seconds later.
		Invoke ("ShowUI", 28f);
	}


	/**
	 * Starts the fight to be played in tutorial mode.
	 */
	public void StartTutorialFight(FakeFight fakeFight, Action completeFightAction, bool redWins, bool movie) {
		// Hides stat updates until ShowUI sets uiActive back to true. Both appearances come from
		// the tutorial manager's JSON data, and the fight screen opens but is deactivated. Without
		// the movie flag the round starts after 0.05 s and the UI after 0.25 s, on the standard
		// camera.
		uiActive = false;
		
		this.completeFightAction = completeFightAction;
		
		var outfitter = GetComponent<ArenaFighterOutfitter> ();
		outfitter.OutfitFighters (Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.FighterAppearance.ToArray(), true, Singleton<TutorialManager>.Instance.OpponentFighterJsonData.FighterInfo.FighterAppearance.ToArray(), true);
		SetupFighters( outfitter.PlayerFighterObject, outfitter.OpponentFighterObject);
		FightersMaterialUpdater.Init (outfitter.PlayerFighterObject.transform, outfitter.OpponentFighterObject.transform);
		Singleton<AudioManager>.Instance.AssignAudioContainerFight (container);
		
		fightScreen = (FightArenaFight) Singleton<ScreensManager>.Instance.OpenNewBundleScreen (MMAScreen_Type.Fight_Arena_Fight,false,false);
		fightScreen.TutorialInit();
		fightScreen.gameObject.SetActive(false);
		
		fightData = new FightData(fakeFight);
		fightController.Initialize(outfitter.PlayerFighterObject, outfitter.OpponentFighterObject);
		fightController.SetupTutorialRounds(fakeFight.FightMoves);
		
		if(!movie) {
			Invoke ("StartTutorialFight", 0.05f);
			Invoke ("ShowUI", 0.25f);
			Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD, true);
		}
		else {
			Invoke("SetupMovieClock", 1.0f);
		}
	}

	private void SetupMovieClock() {
		// The movie clock uses a fixed 45 seconds instead of the configured round time.
		fightScreen.InitClock(45);
		fightScreen.StartClock(45);
	}

	/**
	 * Starts the tutorial fight.
	 */
	private void StartTutorialFight() {
		fightCoroutina = StartCoroutine (PlayRound ());
	}
#endregion

	/// <summary>
	/// Restores normal speed, unlocks the camera and reopens the current screen. If that screen is
	/// the fight screen, its clock also plays its tween.
	/// </summary>
	private void ShowUI() {
		arenaCameraManager.HideFFbutton ();
		Time.timeScale = 1f;
		Singleton<FightManager>.Instance.arenaCameraManager.SetLockCamera(false);
		if (Singleton<ScreensManager>.Instance.CurrentScreen != null) 
		{
			Singleton<ScreensManager>.Instance.CurrentScreen.Open (false);	
			uiActive = true;
			if (Singleton<ScreensManager>.Instance.CurrentScreen is FightArenaFight) 
			{
				((FightArenaFight)Singleton<ScreensManager>.Instance.CurrentScreen).ClockTween();
			}
		}
	}

	void OnDestroy() {
		StopFight ();
	}
	
	#region var
	/// <summary>
	/// True by default. Only the tutorial clears it, until ShowUI runs.
	/// </summary>
	private bool uiActive = true;
	private Action completeFightAction;
	private bool isReplay;
	#endregion
}

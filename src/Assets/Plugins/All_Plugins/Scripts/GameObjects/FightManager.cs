/*
 * Runs a server fight from request to arena. StartFight sends a campaign or regular fight request,
 * and the answer is turned into DTOs before the arena scene loads and the Fight object is set up
 * with it. A failed request shows an error popup, and closing it ends the fight state and opens
 * the main screen. Tutorial helpers drive the same Fight object with scripted fights and open the
 * result and breakdown screens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Operations.DataTransferObjects;
using Assets.Scripts.User;

public class FightManager : Singleton<FightManager>
{
	#region var

	public ArenaCameraManager arenaCameraManager;

	public Fight fightObject;

	#endregion

	private void Start() {
		// Kept across scene loads, since the request starts outside the arena and its answer is
		// played after the arena scene loads.
		DontDestroyOnLoad(gameObject);
	}

	#region Fight

	public void StartFight(FighterInfo fighter, FighterInfo opponent, byte difficultyId, FightType fightType, bool bossFight) {
		Log.i("[FightManager] StartFight {0} vs {1}, type {2}", fighter.ID, opponent.ID, fightType);
		// Campaign fights send no difficulty and report no trophy change. The last argument of
		// PlayFight is 2 for a boss fight, 1 for another campaign fight, and 0 for the other fight
		// types.
		if (fightType == FightType.Campaign) {
			CustomNetwork.Operations.CampaignFightOp.SendRequest(response => {
				PlayFight(fighter, opponent, response.Fight, response.CountableItems, 0, (byte)(bossFight ? 2 : 1));
			}, new CampaignFightRequest(fighter.ID, opponent.ID), OnFightFail, null);
		}
		else {
			CustomNetwork.Operations.FightOp.SendRequest(response => {
				PlayFight(fighter, opponent, response.Fight, response.CountableItems, response.RankDifference, 0);
			}, new FightRequest(fighter.ID, difficultyId, opponent.ID), OnFightFail, null);
		}
	}

	private void PlayFight(FighterInfo fighter, FighterInfo opponent, Dictionary<byte, object> fight, List<Dictionary<byte, object>> reward, double trophyChange, byte isCampaign) {
		FightDTO fightDTO = fight.ToDTO<FightDTO>();
		// A null reward list becomes an empty one, so Init always gets a list.
		List<CountableItemDTO> rewardItems = reward == null ? new List<CountableItemDTO>() : reward.ToDTOEnumerable<CountableItemDTO>().ToList();

		Singleton<LoadingManager>.Instance.LoadFightScene(FightEnviromentScene.Arena1, () => {
			// SetFight runs before Init, and both run only once the scene has loaded.
			fightObject.SetFight(fighter, opponent, fightDTO, trophyChange, false);
			fightObject.Init(fighter, rewardItems, isCampaign);
		});
	}

	private void OnFightFail(short errorCode) {
		OperationErrorHandler.SimpleMessageShowPopup(errorCode, ReturnToMain);
	}

	public void ReturnToMain() {
		EndFight();
		Singleton<ScreensManager>.Instance.OpenMainScreen(null, true);
	}

	// Ends a running fight, as leaving the arena scene does: its rounds, its timed steps and the intro's fast-forward button.
	public void EndFight() {
		fightObject.StopFight();
		fightObject.CancelInvoke();
		arenaCameraManager.HideFFbutton();
		// Time.timeScale is global and outlives the scene, so it is set back to normal speed here.
		Time.timeScale = 1f;
	}

	#endregion

	#region Tutorial

	public void ActivateTutorialFightMovie(Action onComplete) {
		fightObject.StartTutorialMovie(Singleton<TutorialManager>.Instance.TutorialData.FakeFight_Lose, onComplete, false);
	}

	public void ActivateTutorialFight(FakeFight fakeFight, Action onComplete, bool movie) {
		fightObject.StartTutorialFight(fakeFight, onComplete, true, movie);
	}

	public void ActivateFighterComeback(Action onComplete) {
		// onComplete is called at once, right after the camera switch, not when any animation
		// ends.
		fightObject.StopFight();
		arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD, true);
		if (onComplete != null) {
			onComplete();
		}
	}

	// Invoked by name from the tutorial.
	private void ShowTutorialStatisticsBreakDown() {
		FightArenaBreakdown breakdownScreen = (FightArenaBreakdown)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Arena_Breakdown);
		breakdownScreen.InitWithValues(Singleton<TutorialManager>.Instance.BreakDownData, string.Empty, string.Empty, false, null);
	}

	public void ShowTutorialResult(Action onClose, TutorialJSONDTO.TutorialResultData resultData) {
		FightArenaResult resultScreen = (FightArenaResult)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Arena_Result);
		resultScreen.SetResult(true, resultData.WinType);
		resultScreen.Score.text = resultData.JudgesScore;
		resultScreen.UpdateRecord(resultData.ProfessionalRecord.ToArray());
		resultScreen.SetButtonAction(() => {
			if (onClose != null) {
				onClose();
			}
		});
	}

	#endregion
}

/*
 * Shows the skill points a fighter gained from a finished training as bars that drop onto a grid
 * one after another. It then lets the player close the screen or repeat the same training. Init
 * resets the screen, and once the fighter's additional data is present, PrepareSkillChanges
 * computes the gains, refreshes the fighter and decides whether a level-up happened, then sets
 * prepDone and starts the animator. AppearDone starts DisplayChanges, which waits for prepDone and
 * adds one bar each time the previous bar reports ItemDone; SuckItIn then clears the grid and
 * fires the "end" trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Assets.Scripts.Helper.TrainingHelper;
using Assets.Scripts.User;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

public class SkillChangeScreen : MMAScreen
{
	[SerializeField]
	private GameObject skillChangeItemPrefab;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UILabel fighterNameLabel;

	[SerializeField]
	private UITexture portrait;

	[SerializeField]
	private GameObject dropStart;

	[SerializeField]
	private GameObject dropStop;

	[SerializeField]
	private TweenScale eaterTween;

	[SerializeField]
	private Animator anim;

	[SerializeField]
	private TweenScale repeatButton;

	[SerializeField]
	private UISprite background;

	[SerializeField]
	private UILabel costLabel;

	/// <summary>
	/// Set by ItemDone when the active bar has finished; DisplayChanges waits on it before adding
	/// the next bar.
	/// </summary>
	private bool next;

	/// <summary>
	/// Position in names and increaseList of the next bar to show.
	/// </summary>
	private int index;

	/// <summary>
	/// Bars currently on the grid, oldest first; both coroutines remove from the front.
	/// </summary>
	private List<SkillChangeItem> bars;

	/// <summary>
	/// Parallel with increaseList: entry i of each describes the same skill gain, since both are
	/// filled in one loop.
	/// </summary>
	private List<string> names;

	private List<int> increaseList;

	/// <summary>
	/// Gains of fight skills only; CheckLevelUp subtracts this from the refreshed skill total.
	/// </summary>
	private int fightSkillSum;

	private Vector3 gridStart;

	private TrainingDTO lastTraining;

	private Action OnComplete;

	private SkillChangeItem activeItem;

	/// <summary>
	/// Read by every bar through GetSpeed; stays 0 while bars drop and grows only in SuckItIn.
	/// </summary>
	private float bandSpeed;

	private bool prepDone;

	private FighterInfo myFighter;

	/// <summary>
	/// Keeps OnClose inert until DisplayChanges has seen prepDone.
	/// </summary>
	private bool notReadyYet = true;

	/// <summary>
	/// Cleared once the level-up effect has been spawned, so the effect plays only once.
	/// </summary>
	public bool levelUp;

	public void OnClose()
	{
		if (notReadyYet)
		{
			return;
		}
		if (!levelUp)
		{
			OnRealClose();
			return;
		}
		LevelUpController component = NGUITools.AddChild(base.gameObject, (GameObject)Resources.Load("GUI/LevelUpFX")).GetComponent<LevelUpController>();
		component.Init(myFighter, myFighter.fighterSimpleDTO.Skills - increaseList.Sum(), OnRealClose);
		levelUp = false;
	}

	private void OnRealClose()
	{
		Singleton<GymDesignManager>.Instance.CurrentGym.ToggleCollectIcons(true);
		if (OnComplete != null)
		{
			OnComplete();
		}
		if (base.transform.GetChild(0).GetComponent<UIWidget>() != null)
		{
			base.transform.GetChild(0).GetComponent<UIWidget>().alpha = 0f;
		}
	}

	public void AnimationDone()
	{
		repeatButton.Toggle();
	}

	public void Init(TimingModel timingModel, Action onComplete)
	{
		notReadyYet = true;
		background.MarkAsChanged();
		lastTraining = timingModel.trainingDto;
		gridStart = new Vector3(-133f, 60f, 0f);
		Singleton<GymDesignManager>.Instance.CurrentGym.ToggleCollectIcons(false);
		index = 0;
		next = false;
		if (bars != null)
		{
			foreach (SkillChangeItem bar in bars)
			{
				UnityEngine.Object.Destroy(bar.gameObject);
			}
		}
		OnComplete = onComplete;
		names = new List<string>();
		increaseList = new List<int>();
		fightSkillSum = 0;
		bars = new List<SkillChangeItem>();
		long fighterId = timingModel.trainingDto.FighterId;
		FighterInfo fighterInfo = Singleton<GymManager>.Instance.Gym.AllFighters[fighterId];
		if (fighterInfo.fighterAdditionalDTO == null)
		{
			LoadAdditional(timingModel, PrepareSkillChanges);
		}
		else
		{
			PrepareSkillChanges(timingModel);
		}
	}

	public void AppearDone()
	{
		Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.POPULARITY);
		StartCoroutine(DisplayChanges());
	}

	public void Interrupt()
	{
		foreach (SkillChangeItem bar in bars)
		{
			bar.turbo = true;
		}
		Log.w("interrupt");
		if (activeItem != null)
		{
			activeItem.Interrupt();
		}
	}

	private IEnumerator DisplayChanges()
	{
		grid.transform.localPosition = gridStart;
		bandSpeed = 0f;
		dropStart.transform.localPosition = Vector3.zero;
		while (!prepDone)
		{
			yield return new WaitForEndOfFrame();
		}
		bool singleRow = false;
		bool displaying = true;
		bandSpeed = 0f;
		notReadyYet = false;
		while (displaying)
		{
			if (index < names.Count)
			{
				activeItem = NGUITools.AddChild(grid.gameObject, skillChangeItemPrefab).GetComponent<SkillChangeItem>();
				activeItem.transform.position = dropStart.transform.position;
				bars.Add(activeItem);
				grid.Reposition();
				grid.enabled = true;
				activeItem.Init(names[index], increaseList[index], ItemDone, singleRow, dropStop, GetSpeed);
				index++;
				// Once a sixth bar is added, the oldest is removed, so bars goes 6 → 5 and no more
				// than five stay on the grid.
				if (index > 5)
				{
					UnityEngine.Object.Destroy(bars[0].gameObject);
					bars.Remove(bars[0]);
					eaterTween.Toggle();
					grid.Reposition();
					grid.enabled = true;
				}
				next = false;
			}
			else
			{
				displaying = false;
				StartCoroutine(SuckItIn());
			}
			yield return new WaitUntil(() => next);
		}
	}

	private IEnumerator SuckItIn()
	{
		yield return new WaitForSeconds(1f);
		bandSpeed = 0f;
		while (bars.Count > 0)
		{
			grid.transform.Translate(0f, bandSpeed, 0f);
			eaterTween.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 3f, bandSpeed);
			bandSpeed += 0.002f;
			Vector3 position = bars[0].transform.position;
			if (position.y >= dropStart.transform.position.y)
			{
				UnityEngine.Object.Destroy(bars[0].gameObject);
				bars.Remove(bars[0]);
			}
			yield return new WaitForEndOfFrame();
		}
		while (bandSpeed > 0f)
		{
			bandSpeed -= 0.003f;
			eaterTween.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 6f, bandSpeed);
			yield return new WaitForEndOfFrame();
		}
		anim.SetTrigger("end");
	}

	private float GetSpeed()
	{
		return bandSpeed;
	}

	public void ItemDone()
	{
		next = true;
	}

	private void PrepareSkillChanges(TimingModel timingModel)
	{
		long fighterId = timingModel.trainingDto.FighterId;
		myFighter = Singleton<GymManager>.Instance.Gym.AllFighters[fighterId];
		if (costLabel != null)
		{
			costLabel.text = Singleton<GymManager>.Instance.Gym.GetStorageTrainer(lastTraining.StorageTrainerId).TrainingFee[0].Count.ToString();
		}
		portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, fighterId);
		FighterInfoDTO fighterInfo = myFighter.fighterSimpleDTO.Info.GetFighterInfo();
		fighterNameLabel.text = string.Format("{0} {1}", fighterInfo.FirstName, fighterInfo.LastName);
		TrainerGRSI trainerGRSI = Storage.GetGrid<TrainerGSI>().Get(timingModel.trainingDto.StorageTrainerId);
		TrainingTypeGRSI trainingTypeGRSI = Storage.GetGrid<TrainingTypeGSI>().Get(timingModel.trainingDto.StorageTrainingId);
		Dictionary<byte, int> dictionary = new Dictionary<byte, int>();
		foreach (FighterSkillDTO skill in myFighter.Skills)
		{
			dictionary.Add(skill.SkillId, skill.SkillPoints);
		}
		IDictionary<byte, int> trainingSkillIncreases = global::Common.Helpers.TrainingHelper.GetTrainingSkillIncreases(dictionary, trainerGRSI, trainingTypeGRSI);
		List<byte> fightingSkillIds = Storage.GetGrid<SkillGSI>().FightSkills().ToList();
		foreach (KeyValuePair<byte, int> item in trainingSkillIncreases)
		{
			names.Add(Storage.GetGrid<SkillGSI>().Get(item.Key).ShortName);
			increaseList.Add(item.Value);
			if (fightingSkillIds.Contains(item.Key))
			{
				fightSkillSum += item.Value;
			}
		}
		// The level-up check needs the refreshed skill total; only after it does prepDone release
		// DisplayChanges and the "start" animation run.
		Singleton<GymManager>.Instance.Gym.RefreshSimpleDTO(myFighter.ID, delegate(FighterInfo response)
		{
			CheckLevelUp(response);
			prepDone = true;
			anim.SetTrigger("start");
		});
	}

	private void CheckLevelUp(FighterInfo fighter)
	{
		if (fighter.Level >= Singleton<GymManager>.Instance.GetMaxLevel())
		{
			levelUp = false;
		}
		else if (fighter.fighterSimpleDTO.Skills - fightSkillSum < Singleton<GymManager>.Instance.SkillpointsForLastLevel((byte)fighter.Level))
		{
			levelUp = true;
		}
		else
		{
			levelUp = false;
		}
	}

	private void LoadAdditional(TimingModel timingModel, Action<TimingModel> callback)
	{
		Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(Singleton<GymManager>.Instance.Gym.AllFighters[timingModel.trainingDto.FighterId], delegate
		{
			callback?.Invoke(timingModel);
		}, delegate(short errorCode)
		{
			OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
		});
	}

	public void RepeatClicked()
	{
		if (levelUp)
		{
			LevelUpController component = NGUITools.AddChild(base.gameObject, (GameObject)Resources.Load("GUI/LevelUpFX")).GetComponent<LevelUpController>();
			component.Init(myFighter, myFighter.fighterSimpleDTO.Skills - increaseList.Sum());
			levelUp = false;
		}
		else
		{
			RepeatTraining();
		}
	}

	public void RepeatTraining()
	{
		if (Singleton<GymManager>.Instance.Gym.GetStorageTrainer(lastTraining.StorageTrainerId).TrainingFee[0].Count <= AccountState.User.Gold.Count)
		{
			FighterInfo fighterInfo = Singleton<GymManager>.Instance.Gym.AllFighters[lastTraining.FighterId];
			if (fighterInfo == null || fighterInfo.fighterAdditionalDTO == null)
			{
				Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_SkillChangeScreen.fighterDataUnavailable, null, false);
				return;
			}
			IEnumerable<FighterSkillDTO> skills = fighterInfo.Skills;
			Dictionary<byte, int> dictionary = new Dictionary<byte, int>();
			foreach (FighterSkillDTO item in skills)
			{
				dictionary.Add(item.SkillId, item.SkillPoints);
			}
			if (global::Common.Helpers.TrainingHelper.WillGainSomething(dictionary, Singleton<GymManager>.Instance.Gym.GetStorageTrainer(lastTraining.StorageTrainerId), Storage.GetGrid<TrainingTypeGSI>().Get(lastTraining.StorageTrainingId)))
			{
				CustomNetwork.Operations.StartTrainingOp.SendRequest(delegate(StartTrainingResponse response)
				{
					Log.i("[TrainingFighterScreen] OnTrainClicked SendRequest -> succeded");
					Dictionary<string, float> argValuesPerAttrKey = new Dictionary<string, float>
					{
						{ ScriptLocalization.Game_Training.fighter, Convert.ToSingle(lastTraining.FighterId) },
						{ ScriptLocalization.Game_Training.trainingType, Convert.ToSingle(lastTraining.StorageTrainingId) },
						{ ScriptLocalization.Game_Training.item, Convert.ToSingle(lastTraining.GymItemId) },
						{ ScriptLocalization.Game_Training.trainer, Convert.ToSingle(lastTraining.StorageTrainerId) }
					};
					AnalyticsAggregator.RegisterCustomEvent("TrainingStart", argValuesPerAttrKey);
					OnClose();
					MainScreen mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
					if (mainScreen != null)
					{
						mainScreen.ItemInterface.Invoke("RefreshTrainButton", 0.2f);
					}
				}, new StartTrainingRequest(lastTraining.FighterId, lastTraining.StorageTrainingId, lastTraining.GymItemId, lastTraining.StorageTrainerId), delegate(short errorCode)
				{
					OperationErrorHandler.SimpleMessageShowPopup(errorCode);
				});
			}
			else
			{
				Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.training_repeatFail_1, Storage.GetGrid<TrainingTypeGSI>().Get(lastTraining.StorageTrainingId).Name), OnClose, false);
			}
		}
		else
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.training_repeatFail_2, OnClose, false);
		}
	}
}

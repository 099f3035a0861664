/*
 * Builds and refreshes the column of skill bars on the training screen. Init must run first: it
 * creates one bar per skill enum value in list order and starts their staggered entry animations.
 * UpdateStats reads the current fighter, training type, item and trainer selection and works out
 * each skill's points, the trainer's bonus and the expected increase. It hides bars outside the
 * training's basic or non-basic group and rescales the visible bars to fill a fixed height. The
 * train button is enabled only when all four selections are set.
 */
using Assets.Scripts.User;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using System;
using System.Collections;
using System.Collections.Generic;
using Obravel.Storage;
using System.Linq;
using UnityEngine;

public class TS_BarHandler : MonoBehaviour{

	private List<TrainingStatItem> fightStatsList = new List<TrainingStatItem>();
	[SerializeField] private TrainingStatItem statItemPrefab;
	[SerializeField] private UIGrid SkillStatGrid;
	[SerializeField] private UIWidget barsScaler;
	public TogglableButton TrainButton;
	/// <summary>
	/// Height of the scaler widget, captured in Init; the visible bars share this fixed space.
	/// </summary>
	private int totalHeight;

	public bool WillGainSomething() {
		bool result = false;
		foreach (TrainingStatItem tsi in fightStatsList) {
			// Stops at the first bar that reports an increase; with no bars the result is false.
			if (tsi.WillIncrease()) {
				result = true;
				break;
			}	
		}

		return result;
	}

	public void Init() {
		totalHeight = barsScaler.height;
		Array values = Enum.GetValues(typeof(AllSkillsEnum));

		// Flips after each bar, so neighbouring bars get opposite values.
		bool isPairOdd = true;
		// Sorting list by Skill list sorting point
		var sortedList = new List<AllSkillsEnum>();
		foreach (var sk in values) {
			sortedList.Add((AllSkillsEnum)sk);
		}
		// Orders bars by each skill's list place rather than by enum order.
		sortedList.Sort(delegate (AllSkillsEnum a, AllSkillsEnum b) {
			return FighterSkills.SkillListPlace((byte)a).CompareTo(FighterSkills.SkillListPlace((byte)b));
		});

		foreach(var sk in sortedList) {
			var obj = ((GameObject)GameObject.Instantiate(statItemPrefab.gameObject)).GetComponent<TrainingStatItem>();
			obj.transform.SetParent(SkillStatGrid.transform);
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.Init((byte)sk, 0, 0, (AllSkillsEnum)sk, isPairOdd);
			obj.Show();
			fightStatsList.Add(obj);

			isPairOdd = !isPairOdd;
		}
		SkillStatGrid.enabled = true;

		StartCoroutine(FlyInStatItems());
		TrainButton.EnableButton(false);
	}
	public void UpdateStats(FighterInfo selectedFighter, byte? selectedTraining, long? selectedItemID, short? selectedTrainer) {
		TrainerGRSI trainer = null;
		if (selectedTrainer != null) {
			trainer = Storage.GetGrid<TrainerGSI>().Get(selectedTrainer.Value);
		}

		Dictionary<byte, int> skills = new Dictionary<byte, int>();
		// With no fighter, every skill in the grid starts at 0 points; with one, each skill id
		// must appear only once, or Add throws.
		if (selectedFighter != null && selectedFighter.fighterSimpleDTO != null) {
			foreach (Common.Operations.DataTransferObjects.FighterSkillDTO sk in selectedFighter.Skills) { 
				skills.Add(sk.SkillId, sk.SkillPoints); 
			}
		}
		else {
			foreach (byte skId in Storage.GetGrid<SkillGSI>().Keys) {
				skills.Add(skId, 0);
			}
		}

		List<byte> ttSkillsList = new List<byte>();
		bool? isBaseTraining = null;
		IDictionary<byte, int> skillIncreaseById = new Dictionary<byte, int>();

		if (selectedTraining != null) {
			TrainingTypeGRSI tt = Storage.GetGrid<TrainingTypeGSI>().Get(selectedTraining.Value);
			ttSkillsList.AddRange(tt.TrainingSkills);

			// null when the training mixes basic and non-basic skills.
			isBaseTraining = IsBaseTraining(selectedTraining.Value);
			if (selectedTrainer != null) {
				// Increases are computed only when a trainer is selected too; otherwise the
				// dictionary stays empty and each increase reads as 0.
				skillIncreaseById = TrainingHelper.GetTrainingSkillIncreases(skills, trainer, tt);
			}
		}

		foreach(TrainingStatItem tsi in fightStatsList) {
			bool isBasic = SkillGRSIExt.IsSkillBasic(Storage.GetGrid<SkillGSI>().Get(tsi.trainingFightStatId));
			// With no training, or a mixed one, every bar shows; otherwise a bar shows only when
			// its basic flag matches the training's, so an all-basic training hides every
			// non-basic bar.
			tsi.gameObject.SetActive(!isBaseTraining.HasValue || (isBasic == isBaseTraining && isBaseTraining.HasValue));

			bool isStatAvailable = ttSkillsList.Contains(tsi.trainingFightStatId);


			// Hidden bars are skipped and keep their previous values.
			if (!tsi.gameObject.activeInHierarchy) {
				continue;
			}

			short trainerImpact = 0;
			if (trainer != null)
				trainer.TrainingSkillIdPoint.TryGetValue(tsi.trainingFightStatId, out trainerImpact);
			
			int skillPoints;
			if (!skills.TryGetValue(tsi.trainingFightStatId, out skillPoints))
				skillPoints = 0;

			int skillIncrease;
			if (!skillIncreaseById.TryGetValue(tsi.trainingFightStatId, out skillIncrease))
				skillIncrease = 0;
			// Passes -100 as the increase when no trainer is selected and -1 as the level when
			// there is no fighter.
			tsi.UpdateValues(skillPoints, trainerImpact, selectedTrainer == null ? -100 : skillIncrease, isStatAvailable, selectedFighter != null ? selectedFighter.Level : -1, isBasic);
		}

		// The visible count is clamped to 14–17 before integer division: a height of 850 with 10
		// visible bars divides by 14 to give 60, while 20 bars divide by 17 to give 50, which
		// fills 1000 units.
		int elementHeight = totalHeight / Mathf.Clamp(fightStatsList.FindAll(o => o.gameObject.activeInHierarchy).Count, 14, 17);
		// Every bar gets the new height, hidden ones included.
		fightStatsList.ForEach(o => o.UpdateScale(elementHeight));

		SkillStatGrid.cellHeight = elementHeight;
		SkillStatGrid.Reposition();


		if (selectedTrainer != null && selectedItemID != null && selectedFighter != null && selectedTraining != null) {
			TrainButton.EnableButton(true);
		} else {
			TrainButton.EnableButton(false);
		}
	}
	private bool? IsBaseTraining(byte trainingID) {
		bool containsBasic = false;
		bool containsNotBasic = false;
		foreach (var ts in Storage.GetGrid<TrainingTypeGSI>().Get(trainingID).TrainingSkills) {
			if (SkillGRSIExt.IsSkillBasic(Storage.GetGrid<SkillGSI>().Get(ts))) {
				containsBasic = true;
			}
			else {
				containsNotBasic = true;
			}
		}
		// Returns true only if every skill is basic and false only if none is; a training with no
		// skills gives null.
		if (containsBasic && !containsNotBasic) {
			return true;
		} else if (!containsBasic && containsNotBasic) {
			return false;
		}
		return null;
	}

	public void ToggleTrainButton(bool _active) {
		TrainButton.EnableButton(_active);
	}

	IEnumerator FlyInStatItems() {
		// Bars start animating after half a second, 0.03 s apart, so the 20th bar starts about
		// 1.07 s in.
		yield return new WaitForSeconds(.5f);
		foreach (TrainingStatItem tsi in fightStatsList) {
			tsi.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds(.03f);
		}
		yield return 0;
	}
}

/*
 * Grid entry for a hired trainer looked up by ID, showing the name, discipline, tier stars, a gold
 * fee and the training duration this trainer would give. Clicks select the trainer during the
 * tutorial or when the trainer is idle. Otherwise a finished training is shown for collection, or
 * an early-finish popup with its cost is raised. SetState layers fee styling on top of the base
 * restyle.
 */
using UnityEngine;
using System;

using I2.Loc;

using Assets.Scripts.Helper;

using Common.Helpers;
using TrainingHelper = Assets.Scripts.Helper.TrainingHelper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;

using Obravel.Storage;

public class TrainingScreen_Trainer : TrainingScreenElement {

	[SerializeField]
	private UILabel specialization;
	[SerializeField]
	private GameObject starAnchor;
	[SerializeField]
	private GameObject costAnchor;
	private CurrencyPrice myCost;

	public TrainerGRSI Trainer { get; private set; }
	public short TrainerId {get; private set;}

	/// <summary>
	/// The trainer ID must exist in the trainer grid, since every label below reads from the
	/// looked-up record.
	/// </summary>
	public void Init(short traineId, Action<GridItem> clickCallback, Action<TrainingScreenElement, bool> resetCallback, byte? selectedTraining, GymBoughtItem selectedItem){
		Trainer = Storage.GetGrid<TrainerGSI>().Get(traineId);
		originalGlow = glow.color;
		TrainerId = traineId;
		SetClickAction(clickCallback);
		SetResetAction(resetCallback);
		nameLabel.text = Trainer.Name;
		specialization.text = Storage.GetGrid<DisciplineGSI>().Get(Trainer.DisciplineId).Name;
		// Seconds from the training plus the trainer's added minutes, less the item's reduction:
		// 60 plus 15 minutes gives 4500 s, and a 20% item subtracts 900 to show 3600 s. Unlike the
		// equipment entry, a time is always shown.
		int duration = 0;
		if(selectedTraining != null){
			duration += Storage.GetGrid<TrainingTypeGSI>().Get((byte)selectedTraining).DurationInMinutes * 60;
		}
		duration += Trainer.AddDurationInMinutes * 60;
		if(selectedItem != null){
			duration -= (int)(duration * (Storage.GetGrid<ItemGSI>().Get(selectedItem.ID).TrainingTimeReduce / 100f));
		}
		timeCost.text = Util.IntToTimeString(duration, 2);
		ScreenElementsHelper.GetStarsObject(Trainer.Tier, starAnchor, false, 1f, false);
		myCost = ScreenElementsHelper.GetCurrencyPriceObject(Trainer.GetGold(Trainer.TrainingFee), 0, costAnchor, UIstandardColors.Yellow(), false, 1.2f, UIWidget.Pivot.Center, false, false);
		myValueName = Trainer.Name;
		GetComponent<TrainerStatusUpdateWidget>().Init(TrainerId);
		GetComponent<TrainerStatusUpdateWidget>().AttachActivityListener(TrainingRepeated);
	}

	public override void SetState (GridItem.State theState)
	{
		// Base styling runs first so that the fee adjustments here are applied last.
		base.SetState(theState);
		// Inactive or limited hides the fee object; the selected and normal states only recolour
		// it.
		if(theState == State.inactive || theState == State.limited){
			myCost.gameObject.SetActive(false);
		} else if(theState == State.selected){
			myCost.ChangeColor(Color.black);
		} else if(theState == State.normal){
			myCost.ChangeColor(UIstandardColors.Yellow());
		}
	}

	public override void OnGridElementClicked ()
	{
		if(Singleton<TutorialManager>.Instance.isTutorial){
			if(OnClickAction != null){
				OnClickAction((GridItem)this);
			}
		} else {
			// TrainerId must be a key of the hired trainers map, or this lookup fails.
			if(!Singleton<GymManager>.Instance.Gym.HiredTrainersDetailed[TrainerId].IsTraining){
				if(OnClickAction != null){
					OnClickAction((GridItem)this);
				}
			} else if(Singleton<TrainingHelper>.Instance.GetTimeToTrainerFinish(TrainerId) <= 0){
				TrainingCollectingFunctions.ShowCompletedTraining(Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.TRAINER, TrainerId), EarlyRecoverCallback);
			} else {
				Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining, ConfirmEarlyFinish, cost: TrainingCollectingFunctions.CalculateTrainerInterruptCost(TrainerId), onCancel: null);
			}
		}
	}

	private void ConfirmEarlyFinish(){
		// Early finish recovers the fighter attached to this trainer's current training.
		TrainingHelper.TimingModel myTraining = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.TRAINER, TrainerId);
		TrainingCollectingFunctions.EarlyRecoverFighter(Singleton<GymManager>.Instance.Gym.AllFighters[myTraining.trainingDto.FighterId], EarlyRecoverCallback);
	}

	public override int GetSortingValue ()
	{
		// Trainers sort by their training points.
		return Trainer.TrainingPoints;
	}

	protected override bool SomethingToCollect ()
	{
		TrainingHelper.TimingModel myTraining = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.TRAINER, TrainerId);
		// A default TimingModel means the trainer has no training, so nothing is collectable.
		return ((!myTraining.Equals(default(TrainingHelper.TimingModel))) && (Singleton<TrainingHelper>.Instance.GetTimeToTrainerFinish(TrainerId) <= 0));
	}
}

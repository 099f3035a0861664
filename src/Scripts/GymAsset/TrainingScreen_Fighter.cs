/*
 * Grid entry for one fighter that shows the portrait, full name and level bar, and connects a
 * status widget whose activity events trigger the reset callback. A click selects the fighter
 * during the tutorial or when they are available. For a training fighter it shows the finished
 * result or an early-finish popup with a cost, and for a resting one it shows a recovery popup.
 * The level bar is rebuilt whenever the gym reports changed skills.
 */
using UnityEngine;
using System;

using I2.Loc;

using Assets.Scripts.Helper;
using Assets.Scripts.User;

using Common.Operations.DataTransferObjects;
using Common.Helpers;
using TrainingHelper = Assets.Scripts.Helper.TrainingHelper;
using RestingHelper = Common.Helpers.RestingHelper;

/// <summary>
/// Training Screen GridItems for Fighters
/// </summary>
public class TrainingScreen_Fighter : TrainingScreenElement {

	public FighterInfo Fighter {get; private set;}
	[SerializeField]
	private LevelBar LevelBar;

	public void Init(FighterInfo fighter, Action<GridItem> clickCallback, Action<TrainingScreenElement, bool> resetCallback, Texture2D icon){
		originalGlow = glow.color;
		if(icon != null){
			portrait.mainTexture = icon;
		}
		SetClickAction(clickCallback);
		SetResetAction(resetCallback);
		this.Fighter = fighter;
		nameLabel.text = fighter.fighterSimpleDTO.FighterInfo().GetFullname();
		LevelBar.Init(fighter);

		GetComponent<FighterStatusUpdateWidget>().Init(fighter);
		GetComponent<FighterStatusUpdateWidget>().AttachActivityListener(TrainingRepeated);
	}

	public void SetSelected(bool value){
		// true maps to the selected state and false to normal; no other state is reachable through
		// here.
		SetState(value ? State.selected : State.normal);
	}

	public override int GetSortingValue ()
	{
		// Fighters sort by their ID, narrowed to int.
		return (int)this.Fighter.ID;
	}

	public override void OnGridElementClicked ()
	{
		if(Singleton<TutorialManager>.Instance.isTutorial || Fighter.IsAvailable()){
			if(OnClickAction != null){
				OnClickAction((GridItem)this);
			}
		} else if(Fighter.IsTraining){
			if(Singleton<TrainingHelper>.Instance.GetTimeToFinish(Fighter.ID) <= 0){
				TrainingCollectingFunctions.ShowCompletedTraining(Fighter.ID, EarlyRecoverCallback);
			} else {
				Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining, ConfirmEarlyFinish, cost: TrainingCollectingFunctions.CalculateFighterInterruptCost(Fighter.ID), onCancel: null);
			}
		} else if(Fighter.IsResting){
			Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_recoverConfirm, ConfirmEarlyFinish, cost: RestingHelper.CompleteFee()[0], onCancel: null);
		}
	}

	private void ConfirmEarlyFinish(){
		TrainingCollectingFunctions.EarlyRecoverFighter(Fighter, EarlyRecoverCallback);
	}

	protected override bool SomethingToCollect ()
	{
		// There is something to collect once the fighter is training and the remaining time has
		// reached zero or below.
		return Fighter.IsTraining && !(Singleton<TrainingHelper>.Instance.GetTimeToFinish(Fighter.ID) > 0);
	}

	private void OnEnable(){
		// Removing before adding keeps a single subscription however often the object is enabled.
		// It is removed only on destroy, so a disabled entry keeps refreshing.
		Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillUpdated;
		Singleton<GymManager>.Instance.Gym.OnChangedSkills += SkillUpdated;
	}

	private void OnDestroy(){
		Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillUpdated;
	}

	private void SkillUpdated(FighterSkillFullDTO dto){
		LevelBar.Init(Fighter);
	}
}

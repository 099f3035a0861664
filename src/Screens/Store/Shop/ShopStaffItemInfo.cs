
/*
 * Shows a trainer's details and lets the player hire that trainer after a confirmation popup. Init
 * stores the trainer id and ownership, FillData fills names, duration, costs, points and the
 * trainings the trainer allows, and RefreshScreen sets a fixed information title. The hire
 * callback updates gym data and returns to the previous screen, re-initialising the trainer shop
 * if that is where the player lands. Quest navigation can mark the hire as free and highlight the
 * hire button.
 */
using System;
using System.Linq;
using Common;
using Common.Enums;
using Common.Operations.RequestAndResponse;
using GameAnalyticsSDK;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class ShopStaffItemInfo : MMAScreen
{
	[SerializeField]
	private UILabel TrainerName;

	[SerializeField]
	private UILabel TrainingDurationValue;

	[SerializeField]
	private UISprite ItemImage;

	[SerializeField]
	private GameObject TierStarsAnchor;

	[SerializeField]
	private GameObject CostTrainingAnchor;

	[SerializeField]
	private GameObject CostPurchaseAnchor;

	[SerializeField]
	private UIGrid TrainingsAlowedGrid;

	[SerializeField]
	private UILabel description;

	[SerializeField]
	private GameObject hireButton;

	[SerializeField]
	private UILabel trainerPoints;

	[SerializeField]
	private CurrencyPrice currencyPrice;

	[SerializeField]
	private CurrencyPrice trainingCostPrice;

	short trainerId;
	/// <summary>
	/// Set from the staffOverview argument of Init. When true, the hire button is hidden and no
	/// purchase price is filled.
	/// </summary>
	bool owned;


	public void OnPurchase()
	{
		var trainer = Storage.GetGrid<TrainerGSI>().Get(trainerId);

		// The confirmation popup appears only if the funds check passes. OnPurchaseConfirmed sends
		// the request.
		if (AccountState.User.CheckIfCanBuyWithPopup(trainer.Price))
		{
			Singleton<PopupSystem>.Instance.ShowConfirmationPopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.purchase_trainerConfirm, trainer.Name), OnPurchaseConfirmed, null);
		}
	}

	public void OnBiography()
	{
		NavigationBundlesHelper.OpenNotReadyScreen();
	}

	public void OnSkills()
	{
		NavigationBundlesHelper.OpenNotReadyScreen();
	}

	void OnPurchaseConfirmed()
	{
		// Success callback: it marks the quest, hides the loading animation and shows a message.
		// Dismissing the message refreshes gym data, closes the navigation panel and goes back to
		// the previous bundle screen.
		CustomNetwork.Operations.HireGymTrainerOp.SendRequest(response =>
		{

			if (ShowingNavigation)
			{
				Singleton<NavigationQuestsManager>.Instance.MarkCompleted(this);
			}

				Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
				var trainer = Storage.GetGrid<TrainerGSI>().Get(trainerId);

				Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.purchase_trainerSucceed, trainer.Name), () =>
				{
					Singleton<GymManager>.Instance.UpdateData();

					Singleton<ScreensManager>.Instance.CloseCurrentNavigationPanel(true, true);
					Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);

					// If the previous screen is the trainer shop, it is re-initialised with this
					// trainer's coach flag so the list reflects the hire.
					if (Singleton<ScreensManager>.Instance.CurrentScreen is ShopTrainers)
					{
						var screen = (ShopTrainers)Singleton<ScreensManager>.Instance.CurrentScreen;
						screen.Init(trainer.IsCoach());
					}
				});

				// The analytics type is the localized coach or trainer word, depending on IsCoach.
				var type = trainer.IsCoach() ? I2.Loc.ScriptLocalization.Game_Training.coach : I2.Loc.ScriptLocalization.Game_Training.trainer;
				AnalyticsAggregator.LogResources(GAResourceFlowType.Source, type, trainer.GetGold(trainer.Price), type, trainerId.ToString());

			}, new HireGymTrainerRequest(trainerId), errorCode =>
			{
				// On failure the error popup is shown, and gym data is refreshed through the
				// callback passed to it.
				OperationErrorHandler.SimpleMessageShowPopup(errorCode, Singleton<GymManager>.Instance.UpdateData);
			}, null);

		// Runs right after the request is sent. The success callback hides the animation when the
		// response arrives.
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
	}


	private void OnTrainerPurchaseError(string error, string message)
	{
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);

		Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.game_error, error));
	}

	public void Init(short trainerId, bool staffOverview)
	{
		this.owned = staffOverview;
		this.trainerId = trainerId;

		FillData();
		RefreshScreen();
	}

	private void FillData()
	{
		hireButton.SetActive(!owned);

		TrainerGRSI TrainerItem = Storage.GetGrid<TrainerGSI>().Get(trainerId);

		TrainerName.text = TrainerItem.Name;
		// Minutes are multiplied by 60 before formatting, so 5 becomes 300.
		TrainingDurationValue.text = Util.IntToTimeString(TrainerItem.AddDurationInMinutes * 60, 1000);
		description.text = Storage.GetGrid<TrainerGSI>().Get(trainerId).Biography;

		// View TrainerItem tierStars
		ScreenElementsHelper.GetStarsObject(TrainerItem.Tier, TierStarsAnchor, false);

		// View Costs
		trainingCostPrice.Init(TrainerItem.GetGold(TrainerItem.TrainingFee), -1, 2.11f, Color.white, false, UIWidget.Pivot.Right);

		// View points
		trainerPoints.text = TrainerItem.TrainingPoints.ToString();

		if (!owned)
		{
			currencyPrice.Init(TrainerItem.GetGold(TrainerItem.Price), TrainerItem.GetTokens(TrainerItem.Price), 1.5f, UIstandardColors.Yellow(), false, UIWidget.Pivot.Left);
		}

		// View trainings
		foreach (byte keyTraining in TrainerItem.TrainingTypeIds) {

			var element = ScreenElementsHelper.GetTrainingTypesElement(Storage.GetGrid<TrainingTypeGSI>().Get(keyTraining).Name, TrainingsAlowedGrid.gameObject);
			// An element is flagged when no item can teach that training type. Pressing it shows
			// the no-item touch popup.
			element.Init(!TS_Guru.CanAnyItemTeach(keyTraining), OnInfoItemPressed, OnInfoItemReleased);
		}
	}

	private void OnInfoItemPressed(TrainingTypeItem theItem)
	{
		Singleton<PopupSystem>.Instance.ShowTouchInfoPopup(I2.Loc.ScriptLocalization.Screens_Popup.training_noItem, theItem.transform.position);
	}

	private void OnInfoItemReleased(TrainingTypeItem theItem)
	{
		Singleton<PopupSystem>.Instance.HideTouchInfoPopup();
	}

	public override void RefreshScreen()
	{
		NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.information);
		base.RefreshScreen();
	}

	public override void ShowNavigation(MMAScreen_Type nextScreenType, QuestAction questAction, short[] ids, bool shouldHighlight = true)
	{
		// Unlike the equipment screen, the base navigation runs only when ids is null or contains
		// this trainer. Otherwise nothing is shown.
		if (ids == null ||  ids.Contains(trainerId))
		{
			if (currencyPrice != null) {
				currencyPrice.SetFreePrice();
			}
			AddNavigationHighlight(hireButton.GetComponent<UIWidget>());
			base.ShowNavigation(nextScreenType,questAction,null,false);
		}
	}
}

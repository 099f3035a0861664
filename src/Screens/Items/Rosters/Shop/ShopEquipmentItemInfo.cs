/*
 * Shows the details screen for one gym equipment item, bought or not yet bought, and lets the
 * player buy it. Init records the item id and flags, renders the item texture, and calls FillData,
 * which loads the item record and fills every label, the price and the training type list.
 * Purchase sends the buy request, and OnResponse shows a success popup over the hidden item
 * texture. Tutorial code outside this class drives the arrow, the highlights and the close
 * callback through the public tutorial methods. ShowNavigation and HideNavigations swap the price
 * widget between the quest display and the normal price.
 */
using System;
using System.Linq;
using Common.Enums;
using Common.Helpers;
using Common.Operations.RequestAndResponse;
using GameAnalyticsSDK;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;


public class ShopEquipmentItemInfo : MMAScreen {
	#region ITEM

	[SerializeField]
	private UILabel Name;

	[SerializeField]
	private UILabel description;

	[SerializeField]
	private UILabel timeReduce;

	[SerializeField]
	private UILabel maxPop;

	[SerializeField]
	private UILabel popTitle;

	[SerializeField]
	private UILabel popGen;

	[SerializeField]
	private UILabel inUseLabel;

	[SerializeField]
	private UITexture ItemTexture;

	[SerializeField]
	private UITexture ExtraTexture;

	[SerializeField]
	private GameObject AnchorTierStars;

	[SerializeField]
	private GameObject AnchorPrice;

	[SerializeField]
	private UIGrid TrainingsGrid;

	[SerializeField]
	private GameObject tweenScaleTutorial;

	[SerializeField]
	private GameObject successPopupPrefab;

	/// <summary>
	/// Set by Init. When true outside the tutorial, ToggleLocked swaps the purchase button for the
	/// locked panel.
	/// </summary>
	private bool isLocked;
	private TierStars tierStars;
	public short itemID;

	[HideInInspector]
	public bool _isTutorial;
	Action _tutorialClick;
	Rotate itemRenderRotate;

	#endregion

	#region LOCKED

	[Header("For Locked state")]
	[SerializeField]
	private GameObject lockedParent;

	[SerializeField]
	private GameObject purchaseButton;

	[SerializeField]
	private UILabel gymTypeLabel;

	[SerializeField]
	private CurrencyPrice currency;

	#endregion

	/// <summary>
	/// Id of a bought item instance, set only by InitFromBought. FillData looks it up to decide
	/// whether the in-use label shows.
	/// </summary>
	long boughtItemID;
	TutorialArrow arrow;

	ItemGRSI item;

	[SerializeField]
	GameObject tutorialObjects;

	[SerializeField]
	GameObject tutorialClose;

	/// <summary>
	/// Callback stored by ActivateCloseButton. OnBack runs it during the tutorial before closing.
	/// </summary>
	Action onClose;


	TutorialHighlight highlight;

	public void Init(short _itemID, bool isTutorial, bool locked, Action tutorialClick = null)
	{
		// Built from two localized strings, the prestige word followed by the per-hour suffix.
		popTitle.text = I2.Loc.ScriptLocalization.Screens_Common.prestige + I2.Loc.ScriptLocalization.Game_Common.perHour;

		_isTutorial = isTutorial;
		_tutorialClick = tutorialClick;
		itemID = _itemID;
		gameObject.SetActive(true);
		isLocked = locked;

		// The item is rendered only when no texture is assigned yet, so reopening the screen
		// reuses the existing render and skips the rotator lookup.
		if (ItemTexture != null && ItemTexture.mainTexture == null) {
			ItemTexture.mainTexture =Singleton<IconManager>.Instance.GetRealTimeTextureByItem((byte)_itemID, true, 650);

			// The first object tagged CameraRotator supplies the Rotate component that OnPressed
			// and OnReleased forward drag input to.
			GameObject camera = GameObject.FindGameObjectsWithTag("CameraRotator")[0];

			if (camera != null && camera.GetComponent<Rotate>()){
				itemRenderRotate = camera.GetComponent<Rotate>();
			}
		}

		FillData();


		// In the tutorial an arrow points at the child named "Purchase". OnResponse destroys it
		// after a successful buy.
		if (isTutorial){
			arrow = ScreenElementsHelper.GetWidgetArrow(Util.FindDeepChild(transform, "Purchase").GetComponent<UIWidget>(), 0, ArrowDirections.TOP, 1f, false);
		}

		// Runs after FillData so the panel title is set from the item that was just loaded.
		RefreshScreen();
	}

	private void ToggleLocked()
	{
		// Needs item to be loaded already, because the locked panel names the gym type whose key
		// is the item's tier. FillData loads item before calling this.
		if (isLocked && !Singleton<TutorialManager>.Instance.isTutorial) {
			lockedParent.SetActive(true);
			purchaseButton.SetActive(false);

			gymTypeLabel.text = Storage.GetGrid<GymTypeGSI>().Get(item.Tier).Name;
		}
	}

	public void InitFromBought(long _bought)
	{
		// Must be set before Init, because FillData reads it to check whether the bought item is
		// in use.
		boughtItemID = _bought;
		purchaseButton.SetActive(false);
		Init(Singleton<GymManager>.Instance.Gym.GetBoughtItem(_bought).ID, false, false);
		// Hidden after Init because FillData initialises this price widget as part of Init.
		currency.gameObject.SetActive(false);
	}

	#region INPUTS

	public void OnPressed()
	{
		// Does nothing when Init found no Rotate component.
		if (itemRenderRotate)
		{
			itemRenderRotate.OnPressed();
		}
	}

	public void OnReleased()
	{
		if (itemRenderRotate)
		{
			itemRenderRotate.OnReleased(ItemTexture.gameObject.transform);
		}
	}
	public void Purchase()
	{
		// The loading animation is shown first, and OnResponse hides it when the server answers.
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

		if (AccountState.User.CheckIfCanBuyWithPopup(item.Price))
		{
			CustomNetwork.Operations.BuyGymItemOp.SendRequest(OnResponse, new BuyGymItemRequest(itemID), (errors) => { OperationErrorHandler.SimpleMessageShowPopup(errors); });
		}
	}
	public void ClickAwaySuccess(SuccessPopup_RT _sprt)
	{
		ItemTexture.enabled = true;

		if (_isTutorial) {
			Close();
			_tutorialClick();
		}
	}

	/// <summary>
	/// Success handler for the buy request. It removes the tutorial arrow, shows the success popup
	/// and logs the gold price to analytics.
	/// </summary>
	private void OnResponse(BuyGymItemResponse response)
	{
		Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);

		if (arrow != null)
		{
			Destroy(arrow.gameObject);
		}

		// The item texture is hidden while the success popup shows the same texture.
		// ClickAwaySuccess enables it again when the popup is dismissed.
		ItemTexture.enabled = false;
		SuccessPopup_RT sp = NGUITools.AddChild(gameObject, successPopupPrefab).GetComponent<SuccessPopup_RT>();
		sp.Init(SuccessPopupActions.BUY, ItemTexture.mainTexture, item.DisplayName, ClickAwaySuccess);


		AnalyticsAggregator.LogResources(GAResourceFlowType.Source, "Item", item.GetGold(item.Price), "Item", itemID.ToString());


		// Marks the active navigation quest done only when this screen was showing quest
		// navigation.
		if(ShowingNavigation)
		{
			Singleton<NavigationQuestsManager>.Instance.MarkCompleted(this);
		}
	}
	#endregion

	// Puts the data into its respective gameobjects
	private void FillData()
	{
		item = Storage.GetGrid<ItemGSI>().Get(itemID);

		ToggleLocked();

		Name.text = item.DisplayName;

		if (inUseLabel != null)
		{
			inUseLabel.enabled = Singleton<GymManager>.Instance.Gym.GetBoughtItem(boughtItemID) != null && Singleton<GymManager>.Instance.Gym.GetBoughtItem(boughtItemID).InUse;
		}

		description.text = item.Desciption;
		timeReduce.text = string.Format("{0}%", item.TrainingTimeReduce);
		maxPop.text = item.PopularityLimit.ToString();
		popGen.text = item.GeneratePopularity + I2.Loc.ScriptLocalization.Game_Common.perHour;

		ScreenElementsHelper.GetStarsObject(item.Tier, AnchorTierStars, true, 1.7f, true);
		currency.Init(item.GetGold(item.Price), item.GetTokens(item.Price), 1.5f, UIstandardColors.Yellow(), false);

		// Adds one element per training type of the item. An element is flagged when no trainer
		// can teach that type, and pressing it shows a touch popup.
		foreach (var trainType in item.TrainingTypeIds) {
			var element = ScreenElementsHelper.GetTrainingTypesElement(Storage.GetGrid<TrainingTypeGSI>().Get(trainType).Name, TrainingsGrid.gameObject);
			element.Init(!TS_Guru.CanAnyTrainerTeach(trainType, true), OnInfoItemPressed, OnInfoItemReleased);
		}

		TrainingsGrid.enabled = true;
	}

	private void OnInfoItemPressed(TrainingTypeItem theItem)
	{
		Singleton<PopupSystem>.Instance.ShowTouchInfoPopup(I2.Loc.ScriptLocalization.Screens_Popup.training_noTrainer, theItem.transform.position);
	}

	private void OnInfoItemReleased(TrainingTypeItem theItem)
	{
		Singleton<PopupSystem>.Instance.HideTouchInfoPopup();
	}

	public override void Close()
	{
		base.Close();
		ItemsRenderSceneHelper.StopRenderingItem();
	}

	public override void OnBack()
	{
		// During the tutorial, back runs the callback stored by ActivateCloseButton and then
		// closes the screen directly instead of using the default back handling.
		if (Singleton<TutorialManager>.Instance.isTutorial) {
			if (onClose != null) {
				onClose();
			}
			Close();
		}
		else
		{
			base.OnBack();
		}
	}
	public override void RefreshScreen()
	{
		// Sets the title only when the item id exists in the item grid, so an unset or unknown id
		// leaves the title unchanged.
		if (Storage.GetGrid<ItemGSI>().ContainsInnerKey(itemID))
		{
			NavigationPanelHelper.ChangeCrossPanelTitle(Storage.GetGrid<ItemGSI>().Get(itemID).DisplayName);
		}
		base.RefreshScreen();
	}

	public void ClearHighlight()
	{
		if (highlight != null) {
			Destroy(highlight.gameObject);
		}
	}

	public void TutorialHighlightTrainings()
	{
		// The old highlight is cleared first, so at most one tutorial highlight exists at a time.
		ClearHighlight();

		highlight = ScreenElementsHelper.GetWidgetHighlight(Util.FindDeepChild(transform, "HighlightZone").GetComponent<UIWidget>(), -37, -101);
	}

	public void TutorialHighlightItemStats()
	{
		ClearHighlight();
		highlight = ScreenElementsHelper.GetWidgetHighlight(Util.FindDeepChild(transform, "HighlightStatsZone").GetComponent<UIWidget>());	
	}

	public void ActivateCloseButton(Action onCloseScreen)
	{
		onClose = onCloseScreen;

		// The current navigation panel is cast to TitleWithCross, so this call needs that panel
		// type to be active.
		ClearHighlight();
		((TitleWithCross)Singleton<ScreensManager>.Instance.CurrentNavigationPanel).OnActivateTutorialClose(()=>{onCloseScreen();});
	}


	public override void ShowNavigation(MMAScreen_Type nextScreenType, QuestAction questAction, short[] ids, bool shouldHighlight = true)
	{
		// The base call gets null ids and no highlighting. The id filter and the highlight are
		// applied here on the purchase button.
		base.ShowNavigation(nextScreenType,questAction,null,false);
		if (ids == null || ids.Contains(itemID))
		{
			AddNavigationHighlight( purchaseButton.GetComponent<UIWidget>());
			// Reads the QuestAction property after the base call. For a free-item quest the price
			// widget is shown as free.
			if (QuestAction == QuestAction.BuyFreeItem) {
				currency.SetFreePrice();
			}
		}
	}

	public override void HideNavigations(bool stopShowing)
	{
		base.HideNavigations(stopShowing);

		// The price widget is destroyed and rebuilt at AnchorPrice with the real gold and token
		// price, so any free price set by ShowNavigation goes away.
		Destroy(currency.gameObject);

		currency = ScreenElementsHelper.GetCurrencyPriceObject(item.GetGold(item.Price), item.GetTokens(item.Price), AnchorPrice,
			UIstandardColors.Yellow(), false, 1.5f);
	}

}

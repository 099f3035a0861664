/*
 * Shows the details of one gym type: limits, daily running-cost rating, prestige requirement and
 * price. Its buy button either buys the gym, switches to it, or confirms that it is already the
 * current gym. Buying chains straight into a gym change request. A successful change reloads the
 * gym, then waits for the reload to finish before returning to the main screen.
 */
using System;
using System.Linq;
using Assets.Scripts.Helper;
using Common.Enums;
using Common.Operations.RequestAndResponse;
using GameAnalyticsSDK;
using UnityEngine;
using Obravel.Storage;
using Obravel.Operations.CustomOperations;
using Common.Models.StorageModels.GridStorageItems;

public class ShopGymItemInfo : MMAScreen, AnimationListener
{
	[SerializeField]
	private UILabel ItemName;

	[SerializeField]
	private UILabel ItemDescription;

	[SerializeField]
	private UILabel maxMembersLabel;

	[SerializeField]
	private UITexture ItemImage;

	[SerializeField]
	private Transform priceAnchor;

	[SerializeField]
	private UILabel PurchasedLabel;

	[SerializeField]
	private UILabel dailyRateLabel;

	[SerializeField]
	private GameObject dailyRateObject;

	[SerializeField]
	private UILabel prestigeLabel;

	[SerializeField]
	private UILabel rosterSizeLabel;

	[SerializeField]
	private UILabel stashLimitLabel;

	[SerializeField]
	private CurrencyPrice priceItem;

	private GymTypeGRSI gymItem;
	private byte gymItemKey;
	private bool isOwned;
	private bool isCurrentGym;

	/// <summary>
	/// The isOwned and isChoosen flags pick the OnBuy path and decide whether the price or the
	/// purchased label shows.
	/// </summary>
	public void Init(byte gymItemId, bool isOwned, bool isChoosen)
	{
		gymItemKey = gymItemId;
		this.isOwned = isOwned;
		this.isCurrentGym = isChoosen;

		// Get the data
		gymItem = Storage.GetGrid<GymTypeGSI>().Get(gymItemKey);

		// Fill some data

		ItemName.text = gymItem.Name;

		ItemDescription.text = gymItem.Description;
		maxMembersLabel.text = gymItem.MembersLimit.ToString();
		// Daily Rate
		if (gymItem.CostPerMemberPerMinute <= 0)
		{
			dailyRateObject.SetActive(false);
		}
		else if (gymItem.CostPerMemberPerMinute > 0 && gymItem.CostPerMemberPerMinute < 0.1f)
		{
			dailyRateObject.SetActive(true);
			dailyRateLabel.text = I2.Loc.ScriptLocalization.Game_Common.low.ToUpper();
			dailyRateLabel.color = new Color32(31, 186, 31, 255);
		}
		else if (gymItem.CostPerMemberPerMinute >= 0.1f && gymItem.CostPerMemberPerMinute <= 0.2f)
		{
			dailyRateObject.SetActive(true);
			dailyRateLabel.text = I2.Loc.ScriptLocalization.Game_Common.medium.ToUpper();
			dailyRateLabel.color = new Color32(255, 221, 90, 255);
		}
		else if (gymItem.CostPerMemberPerMinute > 0.2f)
		{
			dailyRateObject.SetActive(true);
			dailyRateLabel.text = I2.Loc.ScriptLocalization.Game_Common.high.ToUpper();
			dailyRateLabel.color = new Color32(171, 44, 44, 255);
		}

		// Counts up to 999 show as they are. Larger counts are divided by 1000 and get a K suffix,
		// so 2000 shows as "2K".
		prestigeLabel.text = gymItem.Required[0].Count <= 999 ? gymItem.Required[0].Count.ToString() : (gymItem.Required[0].Count / 1000) + "K";
		rosterSizeLabel.text = gymItem.MaxRoster.ToString();
		stashLimitLabel.text = gymItem.GoldStashLimit.ToString();

		if (ItemImage.mainTexture == null)
		{
			ItemImage.mainTexture = Singleton<IconManager>.Instance.GetRealTimeTextureByGym(gymItemKey, true);
		}

		PurchasedLabel.gameObject.SetActive(isOwned);

		if (!isOwned)
		{
			priceItem.Init(gymItem.GetGold(gymItem.Price), gymItem.GetTokens(gymItem.Price), 1.5f, UIstandardColors.Yellow(), false, UIWidget.Pivot.Right);
		}
		else
		{
			priceItem.gameObject.SetActive(false);
		}

		RefreshScreen();
	}

	public void OnBuy()
	{
		// Gym changes are blocked while the training cache for the item component has any entry.
		bool trainersAreWorking = Singleton<TrainingHelper>.Instance.GetTrainingsCache(TrainingComponent.ITEM).Any();

		if (!trainersAreWorking)
		{
			if (!isOwned)
			{
				if (AccountState.User.CheckIfCanBuyWithPopup(gymItem.Price))
				{
					CustomNetwork.Operations.BuyGymOp.SendRequest(OnResponse, new BuyGymRequest(gymItemKey), (errors) => { OperationErrorHandler.SimpleMessageShowPopup(errors); });
					Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
				}
			}
			else if (!isCurrentGym)
			{
				CustomNetwork.Operations.ChangeGymOp.SendRequest(OnGymChangeSuccess, new ChangeGymRequest(gymItemKey), (errors) => { OperationErrorHandler.SimpleMessageShowPopup(errors); });
			}
			else
			{
				ShowSucceedGymChangePopup();
			}
		}
		else
		{
			Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.gym_cantSwitch, null);
		}
	}

	void OnGymChangeSuccess(ChangeGymResponse changeResponse)
	{
		Singleton<LoadingManager>.Instance.ReloadGym(null, false);
		ShowSucceedGymChangePopup();
	}

	void ShowSucceedGymChangePopup()
	{
		Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.gym_changeSucceed, gymItem.Name), () =>
		{
			OpenMainScreenLoop();

			// The review request is made only for gym key 8.
			if (gymItemKey == 8)
			{
				ReviewRequest.RequestReview();
			}
		});
	}

	/// <summary>
	/// Polls every 0.1 seconds until the gym reload ends, then opens the main screen. CancelInvoke
	/// first drops any pending call, so only one poll is ever scheduled.
	/// </summary>
	private void OpenMainScreenLoop()
	{
		CancelInvoke("OpenMainScreenLoop");
		if (!Singleton<LoadingManager>.Instance.isReloading)
		{
			Singleton<ScreensManager>.Instance.OpenMainScreen(null, true);
		}
		else
		{
			Invoke("OpenMainScreenLoop", 0.1f);
		}
	}

	/// <summary>
	/// A successful purchase is logged to analytics and then followed by a change request, so a
	/// newly bought gym also becomes the current one.
	/// </summary>
	void OnResponse(BuyGymResponse response)
	{
		AnalyticsAggregator.LogResources(GAResourceFlowType.Source, "Gym", gymItem.GetGold(gymItem.Price), "Gym", gymItemKey.ToString());

		CustomNetwork.Operations.ChangeGymOp.SendRequest(OnGymChangeSuccess, new ChangeGymRequest(gymItemKey), (errors) => { OperationErrorHandler.SimpleMessageShowPopup(errors); });
	}

	public void OnCancel()
	{
		Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
	}

	public void AnimationFinished(string _name)
	{

	}

	public override void RefreshScreen()
	{
		NavigationPanelHelper.ChangeCrossPanelTitle(gymItem.Name);
		base.RefreshScreen();

		// The texture is rendered again if it was cleared, for example after Close stopped gym
		// rendering.
		if (ItemImage.mainTexture == null)
		{
			ItemImage.mainTexture = Singleton<IconManager>.Instance.GetRealTimeTextureByGym(gymItemKey, true);
		}
	}

	public override void Close()
	{
		GymRenderSceneHelper.StopRenderingItem();
		base.Close();
	}

}

/*
 * Builds one equipment entry in the shop grid from the item record looked up by ID. It shows the
 * name, tier stars, gold and token price, training-time reduction and a row of training-type tags,
 * with a greyed look when locked and an optional tutorial highlight. Clicking removes the
 * highlight and passes the entry and its tutorial flag to the stored callback; SetFreeState
 * recolors the entry to black on white.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helper;

using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class ShopEquipmentElements : GridItem
{
	#region Overrides
	#region PROPERTIES
	
	#region PUBLIC

	public TierStars TierStars
	{
		get
		{
			return tierStars;
		}
	}
	
	#endregion
	#region PRIVATE

	
	[SerializeField]
	private UILabel itemName;

	[SerializeField]
	private GameObject TierStarsAnchor;
	[SerializeField]
	private GameObject PriceAnchor;

	[SerializeField]
	private UILabel TimeReduction;

	[SerializeField]
	private UIGrid TrainingTypesGrid;
	
	[SerializeField]
	private UITexture icon;

	[SerializeField]
	private TweenScale tutorialScale;

	[Header("For locked state")]
	[SerializeField]
	private GameObject lockedParent;
	[SerializeField]
	private GameObject unlockedParent;
	[SerializeField]
	private UILabel requiredGymTypeLabel;
	[SerializeField]
	private UISprite background;
	[SerializeField]
	private UISprite portraitBackground;
	



	private CurrencyPrice pricePanel;
	private TierStars tierStars;

	#region GUI
	#endregion
	#endregion
	#endregion
	
	#region METHODS
	
	#region PUBLIC
	
	[HideInInspector]
	public short itemID;

	private Sprite _icon;

	private bool _isTutorial;

    public bool isLocked;

	public CurrencyPrice currency;
	public ItemGRSI myItem;
	
	private Action<ShopEquipmentElements, bool> OnEquipmentClickAction;

	private TutorialHighlight highLight;

	public void Init(short theItemID, Action<ShopEquipmentElements,bool> OnClickAction, Texture2D _icon, bool unlocked = true, bool isTutorial = false, bool activateTutoria = false)
	{
		OnEquipmentClickAction = OnClickAction;
		_isTutorial = isTutorial;

		itemID = theItemID;

		myItem = Storage.GetGrid<ItemGSI>().Get(theItemID);
		// A null texture keeps whatever icon the prefab already shows.
		if(_icon != null)
		{
			
			icon.mainTexture = _icon;

		}

		itemName.text = myItem.DisplayName;
		
		tierStars = ScreenElementsHelper.GetStarsObject(myItem.Tier, TierStarsAnchor, true, 1.22f);
		
		currency = ScreenElementsHelper.GetCurrencyPriceObject(myItem.GetGold(myItem.Price), myItem.GetTokens(myItem.Price), PriceAnchor, UIstandardColors.Yellow(), false);
		
		TimeReduction.text = string.Format("{0}%", myItem.TrainingTimeReduce);

		// Only the locked case changes the visuals; an unlocked entry keeps the prefab's default
		// parents and colors.
		isLocked = !unlocked;
		
		ToggleLocked();

		int maxTypes = 0;
		int added = 0;
		
		// With fewer than 9 types, every tag is shown. Otherwise the first 7 are shown and the
		// rest are counted into one extra tag, so 10 types give 7 tags plus "+3".
		foreach(var training in myItem.TrainingTypeIds)
		{
			string shortName = Storage.GetGrid<TrainingTypeGSI>().Get(training).ShortName;
			if(maxTypes < 7 || myItem.TrainingTypeIds.Length < 9)
			{
				ScreenElementsHelper.GetTrainingTypesElement(shortName, TrainingTypesGrid.gameObject, 24, true);
			}
			else
			{
				added++;
			}
			maxTypes++;
		}

		if(added > 0)
		{
			ScreenElementsHelper.GetTrainingTypesElement("+" + added, TrainingTypesGrid.gameObject, 24, true);
		}

		if(activateTutoria)
		{

			// This expects a child named Background with a UIWidget, and the highlight panel's
			// depth is forced to 3.
			highLight = ScreenElementsHelper.GetWidgetHighlight(transform.Find("Background").GetComponent<UIWidget>(), -52, -22);
			highLight.GetComponent<UIPanel>().depth = 3;
		}


	}
	
	public void OnClickItem()
	{
		if(highLight != null)
		{
			Destroy(highLight.gameObject);
		}
		if(OnEquipmentClickAction != null)
		{
			OnEquipmentClickAction(this, _isTutorial);
		}
	}

	public void SetFreeState()
	{
		background.spriteName = "whiteButton";
		itemName.color = Color.black;
		TimeReduction.color = UIstandardColors.DarkGray();
		// This uses currency, the price object created in Init, so SetFreeState must run after
		// Init.
		currency.ChangeColor(Color.black);
		foreach(var label in TrainingTypesGrid.GetComponentsInChildren<UILabel>())
		{
			label.color = Color.black;
		}
	}

	private void ToggleLocked()
	{
		if(isLocked)
		{
			lockedParent.SetActive(true);
			unlockedParent.SetActive(false);
			// The required gym type shown here is looked up using the item's tier as the key.
			requiredGymTypeLabel.text = Storage.GetGrid<GymTypeGSI>().Get(myItem.Tier).Name;
			background.color = new Color32(160,160,160,255);
			portraitBackground.color = new Color32(160,160,160,255);
		}
	}

	#endregion
	#region PRIVATE
	
	#endregion
	
	#region COVERAGE
	
	#region PUBLIC

	#endregion
	#region PRIVATE
	#endregion
	#endregion
	#endregion
	#endregion
}

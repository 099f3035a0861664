/*
 * Builds NGUI screen elements from prefabs in one resources folder. Each public factory turns a
 * short name into a path, uses GetObject to add a copy of the prefab as a child of an anchor with
 * its local transform reset, takes the matching component and sets it up with the caller's
 * arguments. Calls share no state beyond the constant names.
 */
using UnityEngine;

public class ScreenElementsHelper : MonoBehaviour
{
	private static readonly string ResourcePrefix 						= "GUI/ScreenElements/";
	private static readonly string TierStarsResource 					= "TierStars";
	private static readonly string CurrencyPriceResource 				= "CurrencyPrice";
	private static readonly string CurrencyPriceDoubleRowResource		= "CurrencyPriceDoubleRow";
	private static readonly string TrainingTypeResource 				= "TrainingType";
	private static readonly string RoundOverMessageResource 			= "RoundOverMessage";
	private static readonly string TutorialHighlightResource			= "TutorialHighlight";
	private static readonly string TutorialArrowResource				= "TutorialArrow";
	private static readonly string TutorialSwipeResource				= "TutorialSwipe";
	
	/// <summary>
	/// Joins the shared folder and a short name, e.g. "TierStars" gives
	/// "GUI/ScreenElements/TierStars".
	/// </summary>
	private static string GetFullResourcePath(string ResourcePrefab)
	{
		return ResourcePrefix + ResourcePrefab;
	}
	
	/// <summary>
	/// The new child gets zero local position and unit scale, so it sits at the anchor's origin at
	/// the anchor's size whatever transform the prefab was saved with.
	/// </summary>
	private static GameObject GetObject(string resourceName, GameObject AnchorObject)
	{
		GameObject anchObj = NGUITools.AddChild(AnchorObject, Resources.Load<GameObject>(resourceName));
		anchObj.transform.localPosition = Vector3.zero;
		anchObj.transform.localScale = new Vector3(1, 1, 1);
		return anchObj;
	}
	
	public static RoundOverMessage GetRoundOverMessage(RoundOverType _type)
	{
		// Passes null as the anchor, unlike the stars, price and training-type factories. If the
		// prefab lacks a RoundOverMessage, GetComponent returns null and Init throws.
		RoundOverMessage _RoundOverMessage = GetObject(GetFullResourcePath(RoundOverMessageResource), null).GetComponent<RoundOverMessage>();
		_RoundOverMessage.Init(_type);
		return _RoundOverMessage;
	}	
	
	public static TierStars GetStarsObject(int starsCount, GameObject AnchorPoint, bool isItem = true, float scale = 1, bool _centered = false)
	{
		TierStars _TierStars = GetObject(GetFullResourcePath(TierStarsResource), AnchorPoint).GetComponent<TierStars>();
		_TierStars.Init(starsCount, isItem, scale, _centered);
		return _TierStars;
	}
	
	public static CurrencyPrice GetCurrencyPriceObject(int dollarsCount, int tokensCount, GameObject AnchorPoint, Color32 _color, bool userCurrency, float scale = 1, UIWidget.Pivot alignPivot = UIWidget.Pivot.Center, bool background = false, bool doubleRow = false)
	{
		// doubleRow only chooses which prefab to load. Both must carry a CurrencyPrice and get the
		// same Init arguments.
		CurrencyPrice _CurrencyPrice = GetObject(GetFullResourcePath(!doubleRow?CurrencyPriceResource:CurrencyPriceDoubleRowResource), AnchorPoint).GetComponent<CurrencyPrice>();
		_CurrencyPrice.Init(dollarsCount, tokensCount, scale, _color, userCurrency, alignPivot, background);
		return _CurrencyPrice;
	}

	public static TutorialHighlight GetWidgetHighlight(UIWidget parent, int widthOffset = 0, int heightOffset = 0)
	{
		TutorialHighlight _TutorialHighlight = GetObject(GetFullResourcePath(TutorialHighlightResource), null).GetComponent<TutorialHighlight>();
		_TutorialHighlight.Init(parent, widthOffset, heightOffset);
		return _TutorialHighlight;
	}
	
	public static TutorialArrow GetWidgetArrow(UIWidget parent, int offset = 0, ArrowDirections direction = ArrowDirections.TOP, float scale = 1, bool swipe = false)
	{
		TutorialArrow _TutorialArrow = null;
		// The swipe and arrow prefabs share the TutorialArrow component, so one Init call serves
		// both.
		if(swipe)
		{
			_TutorialArrow = GetObject(GetFullResourcePath(TutorialSwipeResource), null).GetComponent<TutorialArrow>();
		}
		else
		{
			_TutorialArrow = GetObject(GetFullResourcePath(TutorialArrowResource), null).GetComponent<TutorialArrow>();
		}
		
		_TutorialArrow.Init(parent, offset, direction, scale);
		return _TutorialArrow;
	}
	
	public static TrainingTypeItem GetTrainingTypesElement(string trainigTypeText, GameObject AnchorPoint, int _fontSize = 24, bool _centered = true)
	{
		TrainingTypeItem _TrainingTypeItem = GetObject(GetFullResourcePath(TrainingTypeResource), AnchorPoint).GetComponent<TrainingTypeItem>();
		
		_TrainingTypeItem.trainingTypeName.text = trainigTypeText;
		_TrainingTypeItem.trainingTypeName.fontSize = _fontSize;
		// Centered text needs only the alignment. Left alignment also moves the pivot to the left
		// edge, so the label grows rightward from the anchor instead of around its centre.
		if(_centered)
		{
			_TrainingTypeItem.trainingTypeName.alignment = NGUIText.Alignment.Center;
		}
		else
		{
			_TrainingTypeItem.trainingTypeName.alignment = NGUIText.Alignment.Left;
			_TrainingTypeItem.trainingTypeName.pivot = UIWidget.Pivot.Left;
		}
		
		return _TrainingTypeItem;
	}
}

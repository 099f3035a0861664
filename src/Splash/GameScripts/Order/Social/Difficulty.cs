/*
 * Drives one selectable difficulty tile in a quick-fight picker. Init fills the labels from a
 * QuickFightGRSI record, dims the tile when it is locked and stores a click callback.
 * OnButtonClicked runs that callback only for unlocked tiles and shows a locked popup otherwise.
 * ActivateTutorialPart can swap the callback after Init.
 */
using System;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;

public class Difficulty : MonoBehaviour
{
	[SerializeField]
	private UILabel comingSoon;

	[SerializeField]
	private GameObject skull;

	[SerializeField]
	private UIWidget mainWidget;

	[SerializeField]
	private UIElements.Difficulty uiData = new UIElements.Difficulty();

	private Action<Difficulty> OnClickAction;

	public byte difficultyId;

	private bool unlocked;

	public void Init(QuickFightGRSI data, byte _difficultyID, Action<Difficulty> onClickAction, bool _unlocked)
	{
		unlocked = _unlocked;
		if (!unlocked)
		{
			mainWidget.alpha = 0.5f;
		}
		difficultyId = _difficultyID;
		OnClickAction = onClickAction;
		// The decimal colour is truncated to a long and unpacked as RRGGBBAA by GetColor.
		uiData.DifficultyLabel.color = GetColor((long)Decimal.ToInt64(data.Color));
		uiData.DifficultyLabel.text = data.Name;
		// The skull appears only when both conditions hold, so a locked tile with this id shows no
		// skull.
		if (difficultyId == 5 && unlocked)
		{
			skull.SetActive(value: true);
		}
		// Only the first reward entry is shown, so Reward must hold at least one item.
		uiData.GoldReward.text = data.Reward[0].Count.ToString();
		uiData.Cost.text = data.GetGold(data.Price).ToString();
	}

	public void HideCosts()
	{
		if (uiData.RewardSprite != null)
		{
			uiData.RewardSprite.gameObject.SetActive(value: false);
		}
		if (uiData.CostSprite != null)
		{
			uiData.CostSprite.gameObject.SetActive(value: false);
		}
		uiData.GoldReward.gameObject.SetActive(value: false);
		uiData.Cost.gameObject.SetActive(value: false);
	}

	public void ActivateTutorialPart(Action<Difficulty> onClickAction)
	{
		OnClickAction = onClickAction;
		ScreenElementsHelper.GetWidgetHighlight(GetComponent<UIWidget>(), -500, 0);
	}

	public void OnButtonClicked()
	{
		// With no callback set, a click does nothing, and no popup appears even on a locked tile.
		if (OnClickAction != null)
		{
			if (unlocked)
			{
				OnClickAction(this);
			}
			else
			{
				Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.difficulty_lockedWithGym, null, false);
			}
		}
	}

	/// <summary>
	/// Takes the low 32 bits as red, green, blue and alpha from high byte to low. For example,
	/// 0xFF8000FF gives r=255, g=128, b=0 and a=255.
	/// </summary>
	private Color32 GetColor(long colorHex)
	{
		Color32 result = default(Color32);
		result.r = (byte)((colorHex >> 24) & 0xFF);
		result.g = (byte)((colorHex >> 16) & 0xFF);
		result.b = (byte)((colorHex >> 8) & 0xFF);
		result.a = (byte)(colorHex & 0xFF);
		return result;
	}
}

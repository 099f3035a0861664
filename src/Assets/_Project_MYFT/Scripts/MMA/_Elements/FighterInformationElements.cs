/*
 * Fills a fighter card from a FighterInfo and forwards clicks and tick toggles to callbacks. Init
 * stores the callbacks before UpdateData, because UpdateInformation sets isSelectable from whether
 * a tick callback exists. Subclasses override UpdateInformation to show more data and SetState to
 * show the selection. RefreshInformation redraws the same fighter.
 */
using System;
using UnityEngine;
using Assets.Common.Helpers;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;

// Base of the fighter cards in fighter lists: portrait, name, age, weight, height, level, flag and status.
public class FighterInformationElements : LoopBaseItem
{
	#region PROPERTIES

	[SerializeField]
	private UITexture portrait;
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel ageLabel;
	[SerializeField]
	private UILabel weightClassLabel;
	[SerializeField]
	private UILabel heightLabel;
	[SerializeField]
	protected UILabel weightLabel;
	[SerializeField]
	protected LevelBar levelBar;
	[SerializeField]
	protected UISprite flag;
	[SerializeField]
	protected FighterStatusUpdateWidget statusUpdateWidget;

	protected FighterInfo fighter;
	/// <summary>
	/// Called with this card on a click; when it is null, clicks do nothing.
	/// </summary>
	protected Action<FighterInformationElements> OnClickAction;
	protected Action<FighterInformationElements, bool> OnTickAction;
	protected bool isSelectable;
	protected bool isSelected;

	public FighterInfo FighterBase { get { return fighter; } }
	public UITexture Portrait { get { return portrait; } }
	public UILabel NameLabel { get { return nameLabel; } }
	public UILabel AgeLabel { get { return ageLabel; } }
	public UILabel WeightClassLabel { get { return weightClassLabel; } }
	public UILabel HeightLabel { get { return heightLabel; } }

	#endregion

	#region METHODS

	public void Init(FighterInfo fighter, Action<FighterInformationElements> OnClickCallback, Action<FighterInformationElements, bool> OnTickCallback, Texture2D _icon)
	{
		OnClickAction = OnClickCallback;
		OnTickAction = OnTickCallback;
		// A null icon keeps whatever portrait the card already shows.
		if (_icon != null)
		{
			portrait.mainTexture = _icon;
		}
		UpdateData(fighter);
	}

	public override void UpdateData(object updateData)
	{
		base.UpdateData(updateData);
		// A null fighter is stored, but the labels keep showing the previous fighter.
		fighter = (FighterInfo)updateData;
		if (fighter != null)
		{
			UpdateInformation(fighter);
		}
	}

	protected virtual void UpdateInformation(FighterInfo fighter)
	{
		this.fighter = fighter;
		FighterInfoDTO fighterInfoDTO = fighter.fighterSimpleDTO.FighterInfo();

		nameLabel.text = fighterInfoDTO.GetFullname().ToUpper();
		ageLabel.text = fighterInfoDTO.Age.ToString();
		weightClassLabel.text = string.Format("{0}:", fighterInfoDTO.WeightClass());
		weightLabel.text = FighterHelper.Instance.GetWeightString(fighterInfoDTO.Weight);
		heightLabel.text = FighterHelper.Instance.GetHeightString(fighterInfoDTO.Height);
		levelBar.Init(fighter);
		flag.spriteName = FighterHelper.Instance.GetFlagSpriteName(fighterInfoDTO.NatonalityId);

		// The status widget is optional; when present, it is rebound to this fighter on every
		// update.
		if (statusUpdateWidget != null)
		{
			statusUpdateWidget.Init(fighter);
		}

		// Without a tick callback the card cannot be selected, so OnTick returns early.
		isSelectable = OnTickAction != null;
	}

	// Shows whether the fighter is selected; teamFull when no more fighters can be selected
	protected virtual void SetState(bool teamFull = false)
	{
	}

	// Refreshes the shown data of the same fighter
	protected virtual void RefreshInformation()
	{
		if (fighter != null)
		{
			UpdateInformation(fighter);
		}
	}

	void OnClick()
	{
		if (OnClickAction != null)
		{
			OnClickAction(this);
		}
	}

	// Tick button handler: selects or deselects the fighter
	public void OnTick()
	{
		if (!isSelectable || OnTickAction == null)
		{
			return;
		}
		// The flag flips before SetState and the callback, so both see the new selection; for
		// example, a first tick sends true.
		isSelected = !isSelected;
		SetState();
		OnTickAction(this, isSelected);
	}

	#endregion
}

/*
 * Roster card for one fighter that adds a record label, a selection tick and a bobbing, glowing
 * portrait on top of the shared fighter information display. It keeps its level bar current by
 * listening to the gym's skill-change event from enable until destroy. TutorialInit fills the card
 * from tutorial JSON data instead of a FighterInfo, and SetSelected drives the tick, glow and
 * bobber from the selection and from whether the team is full.
 */
using System;
using UnityEngine;

using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Assets.Common.Helpers;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
	
using Debug = UnityEngine.Debug;
	using Obravel.Storage;

public class RosterFighterInformation : FighterInformationElements
{
	#region Overrides
	#region PROPERTIES
	
	#region PUBLIC
	
	
	
	#endregion
	#region PRIVATE
	
	[SerializeField]
	private UILabel recordLabel;
	
	[SerializeField]
	private UIButton tickButton;

	[SerializeField]
	private UISprite tickSprite;

	[SerializeField]
	private GameObject portraitGlow;
	
	[SerializeField]
	private TweenScale portraitButtonBobber;
	
	 public UILabel RecordLabel1
	{
		get
		{
			return recordLabel;
		}
	}
	
	#region GUI
	
	#endregion
	#endregion
	#endregion
	
	#region METHODS
	
	#region PUBLIC

	private void OnEnable()
	{
		if(GymManager.Instance.Gym != null)
		{
			// Removing before adding keeps a single subscription when the object is enabled more
			// than once. The handler stays attached while the object is disabled, until OnDestroy
			// removes it.
			GymManager.Instance.Gym.OnChangedSkills -= SkillUpdated;
			GymManager.Instance.Gym.OnChangedSkills += SkillUpdated;
		}
	}

	private void OnDestroy()
	{
		if(GymManager.Instance.Gym != null)
		{
			GymManager.Instance.Gym.OnChangedSkills -= SkillUpdated;
		}
	}

	private void SkillUpdated(FighterSkillFullDTO skill)
	{
		// The bar is rebuilt from the stored fighter for any skill change, whichever skill it
		// reports.
		levelBar.Init(fighter);
	}


	public void TutorialInit(FighterSimpleDataJson fighterData, Action<FighterInformationElements> OnClickCallback, Texture2D _icon)
	{
		OnClickAction = OnClickCallback;

		Portrait.mainTexture = _icon;

		NameLabel.text = fighterData.FullName.ToUpper();
		AgeLabel.text = fighterData.Age.ToString();
		
		var weightClass = Storage.GetGrid<WeightClassGSI>().GetWeightClass(fighterData.Weight);

		
		if(weightClass != null)
		{
			// The weight class label is left unchanged when no class matches the weight.
			WeightClassLabel.text = string.Format("{0}:", weightClass.Name);
		}
		
		weightLabel.text = FighterHelper.Instance.GetWeightString(fighterData.Weight);
		HeightLabel.text = FighterHelper.Instance.GetHeightString(fighterData.Height);
		
		levelBar.Init(fighterData.Level, fighterData.TotalSkillPoints);
		flag.spriteName = FighterHelper.Instance.GetFlagSpriteName(fighterData.NationalityID);
		
		if(statusUpdateWidget != null)
		{
			statusUpdateWidget.gameObject.SetActive(false);
		}

		if(RecordLabel1 != null)
		{
			// Wins, losses and draws are joined by dashes, for example 12-3-1.
			RecordLabel1.text = string.Format("{0}-{1}-{2}", fighterData.TotalWins, fighterData.LoosesCount, fighterData.DrawsCount);
		}

		portraitGlow.SetActive(false);
	
	}

	protected override void UpdateInformation(Assets.Scripts.User.FighterInfo fighter)
	{
		base.UpdateInformation(fighter);
		if(RecordLabel1 != null)
		{
			RecordLabel1.text = fighter.fighterSimpleDTO.GetProfessionalRecordString();
		}
		if(tickButton != null)
		{
			tickButton.gameObject.SetActive(isSelectable);
		}

		if(portraitGlow != null)
		{
			// The glow and bobbing invite a tap only when the card is unselected and a tick
			// callback exists.
			portraitGlow.SetActive(!isSelected && OnTickAction != null);
		}

		if(portraitButtonBobber != null)
		{
			portraitButtonBobber.enabled = !isSelected && OnTickAction != null;
		}
	}

	public void SetSelected(bool value, bool teamFull)
	{
		isSelected = value;
		SetState(teamFull);
	}

	protected override void SetState(bool teamFull = false)
	{
		if(isSelected)
		{
			tickSprite.GetComponent<TweenAlpha>().PlayForward();
		}
		else
		{
			tickSprite.GetComponent<TweenAlpha>().PlayReverse();
		}

		portraitButtonBobber.enabled = !isSelected;

		// A full team stops the glow on unselected cards, but the bobber still runs.
		portraitGlow.SetActive(!isSelected && !teamFull);

		// Resetting the scale keeps a stopped bobber from staying at a mid-tween size.
		if(!portraitButtonBobber.enabled)
			portraitButtonBobber.transform.localScale = Vector3.one;
	}

	public void NoCanDo()
	{
		portraitButtonBobber.GetComponent<TweenPosition>().Toggle();
	}
	#endregion
	#endregion
	#endregion
}

/*
 * Recruit-screen card that shows either a standard fighter, through the shared information display
 * plus a city label, or a custom-fighter placeholder with a legendary glow and particles.
 * UpdateData chooses the view from the fighter's data. UpdatePortrait, told whether the card is
 * centered, swaps between a real-time 3D render for the centered card and a cached standing icon
 * otherwise. InitTutorial lets the card show a portrait from raw appearance bytes and an icon ID
 * without any FighterInfo.
 */
using System;
using I2.Loc;
using UnityEngine;
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Assets.Common.Helpers;
	using Common.Operations.DataTransferObjects;
using Debug = UnityEngine.Debug;
using Obravel.Storage;
	using Common.Models.StorageModels.GridStorageItems;

public class RecruitFighterInformation : FighterInformationElements
{
	#region Overrides
	#region PROPERTIES
	
	#region PUBLIC
	
	
	
	#endregion

	#region PRIVATE

	[SerializeField]
	private UILabel cityLabel;

	public UILabel Citylabel
	{
		get
		{
			return cityLabel;
		}
	}
	
	
	
	#region GUI

	[SerializeField]
	public UITexture Portrait3D;

	[SerializeField]
	private UISprite infoSprite;

	[SerializeField]
	private TweenAlpha glowTween;

	[SerializeField]
	private GameObject standardView;

	[SerializeField]
	private GameObject customView;

	#endregion
	#endregion
	#endregion

	#region METHODS

	#region PUBLIC
	
	private bool isCustomFighter;

	private byte[] appearanceArray;

	private long iconID;
	
	public void Init(Assets.Scripts.User.FighterInfo fighter, Action<FighterInformationElements> OnClickCallback, Action<FighterInformationElements, bool> OnTickCallback, bool _custom)
	{
		isCustomFighter = _custom;

		OnClickAction = OnClickCallback;
		OnTickAction = OnTickCallback;

		// A card is selectable only when a tick callback is supplied.
		if(OnTickAction == null)
		{
			isSelectable = false;
		}
		else
		{
			isSelectable = true;
		}

		GetComponent<AnimatedButton>().isException = true;
		
		UpdateData(fighter);
	}

	public void InitTutorial(long iconID, byte[] appearance)
	{
		// Only the tutorial player's own fighter keeps tutorialSelectable, which PlayGlowTween
		// requires, so other tutorial cards never glow.
		if(iconID != TutorialManager.Instance.PlayerFighterJsonData.FighterInfo.ID)
		{
			tutorialSelectable = false;
		}

		appearanceArray = appearance;
		this.iconID = iconID;
		isSelectable = false;
		GetComponent<AnimatedButton>().isException = true;
		transform.localPosition = Vector3.zero;
	}

	private UnityEngine.Texture2D cachedPortrait;

	public override void UpdateData(object updateData)
	{
		// An argument that is not a FighterInfo throws on the cast; null returns before any state
		// changes.
		fighter = (Assets.Scripts.User.FighterInfo) updateData;
		if(fighter == null)
			return;
		// Cleared so the next off-center UpdatePortrait loads the new fighter's standing icon.
		cachedPortrait = null;

		// Derived from the data, so this replaces the flag passed to Init: a fighter without
		// simple DTO data is shown as custom.
		isCustomFighter = fighter.fighterSimpleDTO == null;

		standardView.SetActive(!isCustomFighter);
		customView.SetActive(isCustomFighter);

		if(!isCustomFighter)
		{
			glowTween.GetComponent<UISprite>().color = UIstandardColors.HighlightBlue();
			// The glow starts fully visible only on the centered card.
			glowTween.GetComponent<UISprite>().alpha = isCenter == false ? 0 : 1;

			base.UpdateInformation(fighter);
			cityLabel.text = Storage.GetGrid<CityGSI>().Get(fighter.fighterSimpleDTO.Info.GetFighterInfo().CityId).Name;

		}
		else
		{
			glowTween.GetComponent<UISprite>().color = GetTalentColor.Legendary();
			NameLabel.text = ScriptLocalization.Screens_Recruit.customFighter;
		}
	}
	
	protected override void RefreshInformation ()
	{
	}
	#endregion
	#region PRIVATE
	
	#endregion
	
	#region COVERAGE
	
	#region PUBLIC
	
	public void UpdatePortrait(bool _center, Action<GameObject> _doneCallback)
	{
		if(!isCustomFighter)
		{
			if(_center)
			{
				// The else branches cover cards set up by InitTutorial, which have no FighterInfo
				// and use the stored appearance bytes and icon ID instead.
				if(fighter != null)
				{
					Portrait3D.mainTexture = IconManager.Instance.GetRealTimeTextureByFighter(fighter.fighterSimpleDTO, true);
				}
				else
				{
					Portrait3D.mainTexture = IconManager.Instance.GetRealTimeTextureByBytes(appearanceArray, true);
				}
			}
			else
			{
				if(fighter != null)
				{
					// The standing icon is fetched once and reused from cachedPortrait on later
					// calls.
					Portrait.mainTexture = cachedPortrait = cachedPortrait != null ? cachedPortrait : IconManager.Instance.GetIcon(IconType.FighterStand, fighter.IconID);
				}
				else
				{
					Portrait.mainTexture = cachedPortrait = cachedPortrait != null ? cachedPortrait : IconManager.Instance.GetIcon(IconType.FighterStand, iconID);
				}
			}

			// The done callback fires only for standard fighters.
			if(_doneCallback != null)
				_doneCallback(gameObject);

		}
		else
		{
			customView.GetComponentInChildren<ParticleSystem>().EnableEmission(_center);
			PlayGlowTween(_center);
		}

		// firstTimeLatch makes the first call apply the portrait swap, even though isCenter
		// already starts as true.
		if(isCenter != _center || firstTimeLatch)
		{
			if(_center)
				TweenPortraitAlphaInstant(true);
			else
				TweenPortraitAlphaInstant(false);

			isCenter = _center;
			firstTimeLatch = false;
		}
	}
	
	public void DisplaySkillsScreen()
	{
		if(!TutorialManager.Instance.isTutorial)
		{
			// Only the centered standard card opens the skills screen, titled with the fighter's
			// full name. An off-center card reports a click instead, and nothing happens during
			// the tutorial.
			if(isCenter)
			{			
				if(isCustomFighter)
					return;
				
				FighterSkills comp = (FighterSkills) ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.Fighter_Skills, true, false, true, true);
				
				TitleWithCross tit = (TitleWithCross) ScreensManager.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
				tit.SetTitleMode(fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname());
				
				comp.Init(fighter);
			}
			else
			{
				if(OnClickAction != null)
					OnClickAction(this);
			}
		}
	}

	public void ToggleInfoSprite(bool turnOn)
	{
		if(infoSprite != null)
		{
			infoSprite.gameObject.SetActive(turnOn);
		}
	}

	#endregion
	#region PRIVATE

	private bool isCenter = true;

	private bool tutorialSelectable = true;
	
	/// <summary>
	/// Instant swap: the centered card shows only the 3D render and other cards show only the flat
	/// portrait, with the glow following the same choice.
	/// </summary>
	private void TweenPortraitAlphaInstant(bool _center)
	{
		if(_center)
		{
			Portrait.enabled = false;
			Portrait3D.enabled = true;
			PlayGlowTween(true);
		}
		else
		{
			Portrait.enabled = true;
			Portrait3D.enabled = false;
			PlayGlowTween(false);
		}
	}

	private bool firstTimeLatch = true;

	private void PlayGlowTween(bool isForward)
	{
		if(isForward)
		{
			if(glowTween != null && tutorialSelectable)
				glowTween.PlayForward();
		}
		else
		{
			if(glowTween != null && tutorialSelectable)
				glowTween.PlayReverse();
		}
	}
	#endregion
	#endregion
	#endregion
	#endregion
}

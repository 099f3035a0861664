/*
 * Shows one fighter card in a gym-versus-gym lineup and relays its clicks and defeat to the owner.
 * Init must run first: it stores the callbacks, caches the Animator and fills the labels, portrait
 * and layout. Highlight, Defeated, Revive and CallForRevive change the animator state, the
 * position tween and the shared _isDefeated flag. Button enablement gates Clicked and ShowInfo.
 */
using System;
using System.Collections;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Newtonsoft.Json;
using Obravel.Storage;
using Assets.Common.Helpers;
using Assets.Scripts.Helper;
using Debug = UnityEngine.Debug;
using System.Linq;

public class GymVSGymFighterWidget : MonoBehaviour
{

	[SerializeField]
	private SpinningProgressBar winsSlider;

	[SerializeField]
	private GameObject restObject;

	[SerializeField]
	private UIEventTrigger button;

	[SerializeField]
	private UITexture portrait;

	[SerializeField]
	private UIElements.FightFighter fighterData = new UIElements.FightFighter();

	[SerializeField]
	private Transform leftPortrait;

	[SerializeField]
	private TweenPosition posTween;

	[SerializeField]
	private UISprite nameBG;

	[SerializeField]
	private GameObject splitPercent;

	[SerializeField]
	private TweenPosition portraitMover;

	[SerializeField]
	private UIWidget portraitGlow;

	public TweenAlpha initialWaveGlow;

	private Animator anim;
		
	private Assets.Scripts.User.FighterInfo fighter;
	public FighterInfo Fighter { get { return fighter; } }

	public bool playerFighter;

	private bool _isDefeated;

	public bool IsDefeated { get { return _isDefeated; } }

	private System.Action<GymVSGymFighterWidget> clickCallback;
	private System.Action<GymVSGymFighterWidget> defeatCallback;
	private System.Action<GymVSGymFighterWidget> infoClickCallback;

	public void Init(FighterInfo fighter, bool player, System.Action<GymVSGymFighterWidget> _clickCallback, System.Action<GymVSGymFighterWidget> _defeatCallback, System.Action<GymVSGymFighterWidget> _infoCallback)
	{

		clickCallback = _clickCallback;
		defeatCallback = _defeatCallback;
			
		infoClickCallback = _infoCallback;
		anim = GetComponent<Animator>();

		playerFighter = player;

		fighterData.Name.text = fighter.fighterSimpleDTO.FighterInfo().FirstName;
		// Ratios are scaled to whole percents, so 0.456 becomes "46%".
		fighterData.KotkoPercentage.text = string.Format("{0}%", Math.Round(fighter.GetKOWinsPercentage() * 100));
		fighterData.SubPercentage.text = string.Format("{0}%", Math.Round(fighter.GetSubmissionsWinsPercentage() * 100));
		fighterData.DecPercentage.text = string.Format("{0}%", Math.Round(fighter.GetPointsWinsPercentage() * 100));
		fighterData.WinsPercentage.text = string.Format("{0}%", Math.Round(fighter.fighterSimpleDTO.GetWinsPercentage() * 100));
		winsSlider.Init(fighter.fighterSimpleDTO.GetWinsPercentage());
		fighterData.Record.text = fighter.fighterSimpleDTO.GetProfessionalRecordString();

		portrait.mainTexture = IconManager.Instance.GetIcon(IconType.FighterFace, fighter.ID);

		// The player's card goes on the left side and slides right. The opponent's card is
		// mirrored, with a flipped portrait, right-aligned split labels and a moved slider.
		if(player)
		{
			posTween.to = new Vector3(65, 0, 0);
			portrait.transform.parent.parent.localPosition = leftPortrait.localPosition;
			portraitMover.from = Vector3.zero;
			portraitMover.to = new Vector3(196, 0, 0);
			nameBG.spriteName = "semiRoundPanelWhite";
			nameBG.color = new Color32(163,69,60,255);
		}
		else
		{
			portrait.flip = UIBasicSprite.Flip.Horizontally;
			posTween.to = new Vector3(-65, 0, 0);
			splitPercent.transform.localPosition = new Vector3(87,0,0);
			foreach(UILabel label in splitPercent.GetComponentsInChildren<UILabel>())
			{
				label.alignment = NGUIText.Alignment.Right;
			}
			winsSlider.transform.localPosition = new Vector3(-100, -13, 0);
		}

		// The fighter is stored only after the UI is filled, so the Fighter property is null until
		// Init returns.
		this.fighter = fighter;
	}

	public void Clicked()
	{
		// A disabled button blocks the callback, which is how Enable(false) and a defeat make the
		// card unclickable.
		if(clickCallback != null && button.enabled)
		{
			clickCallback(this);
		}
	}


	/// <summary>
	/// Tracks the last selection state applied, so the widget depths shift only once per change.
	/// </summary>
	private bool highlighted;
	public void Highlight(bool selected, bool defeat = false)
	{
		// A defeat fires the "defeat" trigger instead of setting "selected". The tween and depth
		// logic below still runs.
		if(defeat)
		{
			anim.SetTrigger("defeat");
		}
		else
		{
			anim.SetBool("selected", selected);
		}
			
		if(selected)
		{
			posTween.PlayForward();
		}
		else
		{
			posTween.PlayReverse();
		}

			
		// Repeated calls with the same value return here, so depths never drift. Selecting raises
		// every child widget's depth by 10 and deselecting lowers it by 10.
		if(selected == highlighted)
			return;
		highlighted = selected;
		foreach(UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			widget.depth = highlighted ? widget.depth + 10 : widget.depth - 10;
		}
	}


	public void ShowInfo()
	{
		if(!button.enabled)
		{
			return;
		}
			
		if(infoClickCallback != null)
		{
			infoClickCallback(this);
		}
	}

	public void Enable(bool enable)
	{
		button.enabled = enable;
	}

	public void Defeated()
	{
		// The call is delayed 0.25 seconds and looked up by method name, so renaming
		// DefeatedRelayed silently stops the defeat.
		Invoke("DefeatedRelayed", 0.25f);
	}

	private void DefeatedRelayed()
	{
		Highlight(false, true);
			
		if(button != null)
			button.enabled = false;
			
		// _isDefeated becomes true only after the delay, so IsDefeated stays false during that
		// first quarter second.
		_isDefeated = true;
	}
		
	public void Revive()
	{
		if(button != null)
			button.enabled = true;
		_isDefeated = false;
	}

	/// <summary>
	/// Plays the revive animation and clears the flag but leaves the button as it was. Revive is
	/// what re-enables clicks.
	/// </summary>
	public void CallForRevive()
	{
		anim.SetTrigger("revive");
		_isDefeated = false;
	}

	public void DefeatAnimDone()
	{
		if(defeatCallback != null)
		{
			defeatCallback(this);
		}
	}

	public IEnumerator UpdateYPos(bool isUser)
	{
		yield return new WaitForSeconds(0.5f);
		posTween.from = transform.localPosition;

		// This shifts x, not y. After 0.5 seconds, a user card at x=10 tweens to 50 and an
		// opponent card tweens to -30.
		float transposition = isUser ? 40 : -40;

		posTween.to = new Vector3(posTween.from.x + transposition, posTween.from.y, posTween.from.z);
	}

	public void UpdateGlowAnchors()
	{
		// The glow recomputes its anchors every frame, so it keeps following the moving portrait.
		portraitGlow.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
	}
}

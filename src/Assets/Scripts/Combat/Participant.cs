/*
 * Drives one fighter's combat HUD. Init or TutorialInit builds a health bar and a submission bar
 * under healthBarAnchor, fills the name and portrait on the chosen side, and sets the starting HP
 * through InitialiseStats. Each fight step is then passed to UpdateStats, which shows either the
 * submission bar or the health bar depending on the step's submission level. In normal play, HP
 * changes drive the health bar animation, floating damage numbers placed on the fighter model, and
 * the onDamage callback. In submission, level changes fill the submission bar and onSubmission
 * reports whether level 100 is reached.
 */
using System;
using UnityEngine;
using Obravel.Logger;
using Common.Operations.DataTransferObjects;
using Obravel.Common;

public class Participant : MonoBehaviour
{
	public Action<float> onDamage;
	public Action<bool> onSubmission;
	
	[SerializeField]
	private HealthBarV2 healthbarPrefab;
	[SerializeField]
	private ArenaSubmissionBar submissionBarPrefab;
	[SerializeField]
	private UILabel leftNameLabel;
	[SerializeField]
	private UILabel rightNameLabel;
	[SerializeField]
	private GameObject leftInfo;
	[SerializeField]
	private GameObject rightInfo;
	[SerializeField]
	private UITexture leftPortrait;
	[SerializeField]
	private UITexture rightPortrait;
	[SerializeField]
	private GameObject healthBarAnchor;
	[SerializeField] 
	public bool playerFighter;
	
	/// <summary>
	/// Last submission level applied to the bar. InitialiseStats starts it at 1, so the first
	/// submission step of level N adds N - 1.
	/// </summary>
	private int submissionLevel;
	/// <summary>
	/// HP from the last processed step. Each new step is compared against it, so the bars and
	/// damage callbacks only fire when health actually changes.
	/// </summary>
	private float localStoredHP;
	private HealthBarV2 healthbar;
	private ArenaSubmissionBar submissionBar;
	private Transform fighterModel;
	private DamageQuadNumbersDisplayer dmgNumbers;
	
    [SerializeField]
	private DamageQuadNumbersDisplayer dmgNumPrefab;
	
	public bool ReadyForFinish {
		get {
			return submissionBar.ReadyForFinish;
		}
	}

	public void Init (bool _left, Participant _opponent, ParticipantData participantData, GameObject _physical)
	{
		fighterModel = _physical.transform;
		
		healthbar = NGUITools.AddChild (healthBarAnchor, healthbarPrefab.gameObject).GetComponent<HealthBarV2> ();
		healthbar.Align (_left);
		healthbar.Reset ();

		submissionBar = NGUITools.AddChild (healthBarAnchor, submissionBarPrefab.gameObject).GetComponent<ArenaSubmissionBar> ();
		submissionBar.Align (_left);

		// The face icon is looked up by this participant's data ID and shown on the side opposite
		// the name panel: a left participant fills the right portrait, and a right one the left.
		var opponentPortrait = Singleton<IconManager>.Instance.GetIcon (IconType.FighterFace, participantData.ID);

		if (_left) {
			leftInfo.SetActive (true);
			rightPortrait.gameObject.SetActive (true);
			rightPortrait.mainTexture = opponentPortrait;
			leftNameLabel.text = participantData.FighterInfo.fighterSimpleDTO.Info.GetFighterInfo ().GetFullname ();    
		} else {
			rightInfo.SetActive (true);
			leftPortrait.gameObject.SetActive (true);
			leftPortrait.mainTexture = opponentPortrait;
			rightNameLabel.text = participantData.FighterInfo.fighterSimpleDTO.Info.GetFighterInfo ().GetFullname ();
		}

		// The submission bar starts hidden; HandleBarsInSubmission shows it when a step arrives
		// with a positive submission level.
		submissionBar.gameObject.SetActive (false);
		
		InitialiseStats(participantData.MaxEnergy, participantData.MaxHp);
	}

	/// <summary>
	/// Tutorial variant with the same layout, but the name and limits are passed in and the
	/// portraits come from TutorialManager's fighter data. fighterModel is not set here, so
	/// AttachToPhysical has to find it by tag.
	/// </summary>
	public void TutorialInit(bool _left, int maxEnergy, int maxHP, string name) {
		healthbar = NGUITools.AddChild (healthBarAnchor, healthbarPrefab.gameObject).GetComponent<HealthBarV2> ();
		healthbar.Align (_left);
		healthbar.Reset ();

		submissionBar = NGUITools.AddChild (healthBarAnchor, submissionBarPrefab.gameObject).GetComponent<ArenaSubmissionBar> ();
		submissionBar.Align (_left);

		if (_left) {
			leftNameLabel.text = name;
			leftInfo.SetActive (true);
			rightPortrait.gameObject.SetActive (true);
			rightPortrait.mainTexture = Singleton<IconManager>.Instance.GetIcon (IconType.FighterFace, Singleton<TutorialManager>.Instance.PlayerFighterJsonData.FighterInfo.ID);
		} else {
			rightInfo.SetActive (true);
			rightNameLabel.text = name;
			leftPortrait.gameObject.SetActive (true);
			leftPortrait.mainTexture = Singleton<IconManager>.Instance.GetIcon (IconType.FighterFace, Singleton<TutorialManager>.Instance.OpponentFighterJsonData.FighterInfo.ID);
		}
		
		submissionBar.gameObject.SetActive (false);
		
		InitialiseStats(maxEnergy, maxHP);
	}

	private void InitialiseStats(int maxEnergy, int maxHP) {
		// A non-positive max HP is only logged; initialisation carries on with that value.
		if (maxHP <= 0) {
			Log.w ("[Participant] Wrong init max hp - {0}", maxHP);

		}
		submissionLevel = 1;
		// The assignment inside the call both seeds localStoredHP and sets the bar maximum to the
		// same value.
		healthbar.SetMaxValue (localStoredHP = maxHP);

		AttachToPhysical ();
	}

	/// <summary>
	/// Searches only when Init did not already supply a model. Fighters are found by tag and
	/// matched by their parent's name: a parent containing "1" goes to the player fighter, and one
	/// containing "2" to the opponent. The "1" test runs first, and the last match in the array
	/// wins.
	/// </summary>
	private void AttachToPhysical ()
	{
		if (fighterModel != null) {
			return;
		}

		Transform modelTr = null;
		var physicalGameObjects = GameObject.FindGameObjectsWithTag ("PhysicalFighter");
		for (int i = 0; i < physicalGameObjects.Length; i++) {
			if (physicalGameObjects [i].transform.parent.name.Contains ("1")) {

				if (playerFighter) {
					modelTr = physicalGameObjects [i].transform;
				}
			} else if (physicalGameObjects [i].transform.parent.name.Contains ("2") && !playerFighter) {
				modelTr = physicalGameObjects [i].transform;
			}
		}
		fighterModel = modelTr;
	}
	
	public void UpdateStats (FightStepStats stats, bool uiActive = true)
	{
		if (stats == null) 
			return;

		// A positive submission level switches to the submission display; a level of exactly zero
		// runs the normal health display.
		if (stats.SubmissionLevel > 0) {
			HandleBarsInSubmission (stats.SubmissionLevel);
		} else if (stats.SubmissionLevel == 0) {
			HandleBarsNormal (stats, uiActive);
		}
	}

	private void HandleBarsInSubmission (byte statsSubmissionLevel)
	{
		// On the first submission step, the health bar is swapped for a freshly initialised
		// submission bar.
		if (!submissionBar.gameObject.activeInHierarchy) {
			submissionBar.gameObject.SetActive (true);
			healthbar.gameObject.SetActive (false);
			submissionBar.Init ();
		}
		if (submissionLevel != statsSubmissionLevel) {
			// Only increases reach the bar. With a stored level of 1 and a step level of 30, the
			// bar gets +29. A lower step level clamps to 0 and leaves the bar unchanged, but the
			// stored level still drops to it.
			var change = statsSubmissionLevel - submissionLevel;
			change = (int)Mathf.Clamp (change, 0, submissionBar.GetMaxValue ());
			submissionBar.ChangeSubmission (change);
			submissionLevel = statsSubmissionLevel;
		} else {
			submissionBar.ResetToFull ();
		}

		// Listeners are told on every submission step whether the level has reached 100.
		if (submissionLevel == 100) {
			onSubmission.Invoke (true);
		} else {
			onSubmission.Invoke (false);
		}
	}

	private void HandleBarsNormal (FightStepStats stats, bool uiActive)
	{
		submissionBar.gameObject.SetActive (false);
		healthbar.gameObject.SetActive (true);

		// Example: stored 100, step health 80, damage 20, not the attacker. This shows a floating
		// 20, calls onDamage(20) and TakeDamage(20, 80), and stores 80. As the attacker, the same
		// change goes through Regenerate with 0 damage.
		if (localStoredHP != stats.Health) {
			if (stats.damage > 0 && !stats.IsAttacker) {
				// When uiActive is false, onDamage still fires and the stored HP still updates;
				// only the visuals are skipped.
				if (uiActive) {
					DamageInfoAnimation(stats.damage);
				}

				if (onDamage != null) {
					onDamage (stats.damage);
				}
			}

			if (uiActive) {
				float showDamage = stats.IsAttacker ? 0 : stats.damage;
				if (showDamage > 0) {
					healthbar.TakeDamage (showDamage, stats.Health);
				} else {
					healthbar.Regenerate (showDamage, stats.Health);
				}
			}

			localStoredHP = stats.Health;
		}

		// Logged on every normal step, including steps where health did not change.
		Log.w ("{0}. stats.fightStepStatsDTO.Health: {1}, Damage: {2}", stats.FighterID, stats.Health, stats.damage);
	}

	private void DamageInfoAnimation(float dmg) {
		// One displayer is created on the first damage and then reused. It is placed at
		// fighterModel, so a model must have come from Init or AttachToPhysical. Damage is
		// truncated for display, so 12.7 shows as 12.
		if (!dmgNumbers) {
			dmgNumbers = Instantiate (dmgNumPrefab);
		}
		dmgNumbers.transform.position = fighterModel.position;
		dmgNumbers.Show ();
		dmgNumbers.DisplayThis (  (int)dmg);
			
        
	}

	public void KillMyNumbers ()
	{
		// Does nothing if no damage number has been shown yet.
		if (dmgNumbers != null) {
			dmgNumbers.Hide ();

		}
	}


	#region HANDLING_UI

	/// <summary>
	/// Returns to the normal health display without touching the stored HP or the submission level.
	/// </summary>
	public void ResetGUI ()
	{
		submissionBar.gameObject.SetActive (false);
		healthbar.gameObject.SetActive (true);
	}

	#endregion
}

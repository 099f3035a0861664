/*
 * Maps tactic ids to signed per-stat adjustments and applies them, scaled by a slider weight, to a
 * lazily built list of TacticOutcome objects. CreateTempOutComeTable must run before
 * SliderChanged, because the table is built only there and SliderChanged reads it without a null
 * check. SliderChanged picks a weight for each tactic and hands each table entry to UpdateOutput.
 * UpdateOutput scales each delta through MultipliedValue and passes it to the matching outcome's
 * Modify.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TacticOutcomeHandler : MonoBehaviour {

	/// <summary>
	/// Maps a tactic id to the stat deltas that tactic contributes at full weight; an id may map to
	/// an empty dictionary, as 24 does, which changes nothing.
	/// </summary>
	private Dictionary<byte, Dictionary<TacticOutcomeID, sbyte>> tempOutcomeTable;
	private List<TacticOutcome> allOutcomes;

	/// <summary>
	/// Builds the outcome list on first read, so callers never get null from this getter.
	/// </summary>
	public List<TacticOutcome> AllOutcomes {
		get {
			if(allOutcomes == null) {
				CreateOutcomes();
			}

			return allOutcomes;
		}
		set {
			
		}
	}

	/// <summary>
	/// Builds a fresh table on every call; Add throws if an id repeats, so each id must appear
	/// once.
	/// </summary>
	public void CreateTempOutComeTable() {
		tempOutcomeTable = new Dictionary<byte, Dictionary<TacticOutcomeID, sbyte>>();

		// General outcomes for all
		Dictionary<TacticOutcomeID, sbyte> outcome = new Dictionary<TacticOutcomeID, sbyte>();
		outcome.Add(TacticOutcomeID.INITIATIVE, -15);
		outcome.Add(TacticOutcomeID.DAMAGE, -8);
		outcome.Add(TacticOutcomeID.ABSORPTION, 10);
		tempOutcomeTable.Add(22, outcome);

			outcome = new Dictionary<TacticOutcomeID, sbyte>();
			outcome.Add(TacticOutcomeID.INITIATIVE, -10);
			outcome.Add(TacticOutcomeID.DAMAGE, -2);
			outcome.Add(TacticOutcomeID.ABSORPTION, 5);
			tempOutcomeTable.Add(9, outcome);

				outcome = new Dictionary<TacticOutcomeID, sbyte>();
				tempOutcomeTable.Add(24, outcome);

				outcome = new Dictionary<TacticOutcomeID, sbyte>();
				outcome.Add(TacticOutcomeID.INITIATIVE, 10);
				outcome.Add(TacticOutcomeID.DAMAGE, 5);
				outcome.Add(TacticOutcomeID.ABSORPTION, -5);
				outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -5);
				outcome.Add(TacticOutcomeID.ENERGY_REGENERATION, -2);
				tempOutcomeTable.Add(1, outcome);

		outcome = new Dictionary<TacticOutcomeID, sbyte>();
		outcome.Add(TacticOutcomeID.INITIATIVE, 15);
		outcome.Add(TacticOutcomeID.DAMAGE, 8);
		outcome.Add(TacticOutcomeID.ABSORPTION, -10);
		outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -7);
		outcome.Add(TacticOutcomeID.ENERGY_REGENERATION, -5);
		tempOutcomeTable.Add(19, outcome);

			outcome = new Dictionary<TacticOutcomeID, sbyte>();
			outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, 5); tempOutcomeTable.Add(10, outcome);

				outcome = new Dictionary<TacticOutcomeID, sbyte>();
				outcome.Add(TacticOutcomeID.INITIATIVE, -2);
				outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, 40);
				tempOutcomeTable.Add(21, outcome);

				outcome = new Dictionary<TacticOutcomeID, sbyte>();
				outcome.Add(TacticOutcomeID.INITIATIVE, -10);
				outcome.Add(TacticOutcomeID.ABSORPTION, 20);
				outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -10);
				tempOutcomeTable.Add(5, outcome);

			outcome = new Dictionary<TacticOutcomeID, sbyte>();
			outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, 2); tempOutcomeTable.Add(7, outcome);

			outcome = new Dictionary<TacticOutcomeID, sbyte>();
			outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -5); tempOutcomeTable.Add(4, outcome);

			outcome = new Dictionary<TacticOutcomeID, sbyte>();
			outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -2); tempOutcomeTable.Add(8, outcome);

		outcome = new Dictionary<TacticOutcomeID, sbyte>();
		outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -2); tempOutcomeTable.Add(13, outcome);

		outcome = new Dictionary<TacticOutcomeID, sbyte>();
		outcome.Add(TacticOutcomeID.GROUND_AVOIDANCE, -2); tempOutcomeTable.Add(14, outcome);
	}

	/// <summary>
	/// Creates the five outcomes with their localized labels; a second call replaces the list with
	/// new objects.
	/// </summary>
	public void CreateOutcomes() {
		allOutcomes = new List<TacticOutcome>();

		allOutcomes.Add(new TacticOutcome(TacticOutcomeID.GROUND_AVOIDANCE, I2.Loc.ScriptLocalization.Game_Fight.groundAvoidance, -28, 47));
		allOutcomes.Add(new TacticOutcome(TacticOutcomeID.INITIATIVE, I2.Loc.ScriptLocalization.Game_Fight.initiative, -27, 15));
		allOutcomes.Add(new TacticOutcome(TacticOutcomeID.ABSORPTION, I2.Loc.ScriptLocalization.Game_Fight.absorption, -10, 30));
		allOutcomes.Add(new TacticOutcome(TacticOutcomeID.DAMAGE, I2.Loc.ScriptLocalization.Game_Fight.damage, -8, 8));
		allOutcomes.Add(new TacticOutcome(TacticOutcomeID.ENERGY_REGENERATION, I2.Loc.ScriptLocalization.Game_Fight.energyRegeneration, -5, 0));
	}

	public void SliderChanged(TacticsSlider slider) {

		// In a group, every tactic in AllTacticIds that has a table entry gets weight 0, and this
		// slider's own tactic gets weight 1. The own tactic is passed last, so it comes after the
		// zero pass even if its id is also in AllTacticIds.
		if(slider.IsGrouped()) {

			// Update just the generic ones with value
			foreach(byte id in slider.AllTacticIds) {

				Dictionary<TacticOutcomeID, sbyte> changes;

				if(tempOutcomeTable.TryGetValue(id, out changes)) {					
					UpdateOutput(slider.Discipline, id, changes, 0.0f); // 0.0f = unselected
					continue;
				}
			}

			Dictionary<TacticOutcomeID, sbyte> myTacticChanges;

			if(tempOutcomeTable.TryGetValue(slider.GetMyTacticID(), out myTacticChanges)) {					
				UpdateOutput(slider.Discipline, slider.GetMyTacticID(), myTacticChanges, 1.0f);
			}
		}
		else {
			// An ungrouped slider weights its own tactic by the thumb position.
			Dictionary<TacticOutcomeID, sbyte> changes;

			if(tempOutcomeTable.TryGetValue(slider.GetMyTacticID(), out changes)) {					
				UpdateOutput(slider.Discipline, slider.GetMyTacticID(), changes, slider.thumbSlider.value);
			}
		}
	}

	/// <summary>
	/// Builds the outcomes if needed, then modifies only those whose id is a key in changes; all
	/// other outcomes are left untouched.
	/// </summary>
	private void UpdateOutput(TacticsDiscipline disc, byte tacticID, Dictionary<TacticOutcomeID, sbyte> changes, float amount) {

		if(allOutcomes == null) {
			CreateOutcomes();
		}

		foreach(TacticOutcome outcome in allOutcomes) {
			if(changes.ContainsKey((TacticOutcomeID)outcome.id)) {
				outcome.Modify(tacticID, this.MultipliedValue(changes[(TacticOutcomeID)outcome.id], amount));
			}
		}
	}

	/// <summary>
	/// Convert.ToSByte rounds to the nearest integer, with ties going to the even one, and throws
	/// OverflowException outside -128..127. For example, -15 at 0.5 gives -7.5, which rounds to -8,
	/// and 8 at 0.3 gives 2.4, which rounds to 2.
	/// </summary>
	private sbyte MultipliedValue(sbyte change, float multiplier) {
		return Convert.ToSByte(change * multiplier);
	}
}

/*
 * Creates one OutcomeSlider per tactic outcome under a grid, keeps them keyed by outcome so single
 * outcomes can be refreshed, and fades the grid in and out with an alpha tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutcomeSliderGrid : MonoBehaviour
{
	[SerializeField]
	private UIGrid outcomeGrid;

	[SerializeField]
	private GameObject outcomePrefab;

	[SerializeField]
	private TweenAlpha alphaTweener;

	Dictionary<TacticOutcome, OutcomeSlider> pairedSliders;
    
	public void GenerateOutcomeSliders(List<TacticOutcome> allOutcomes)
	{
		pairedSliders = new Dictionary<TacticOutcome, OutcomeSlider>();

		foreach(TacticOutcome outcome in allOutcomes)
		{
            var newEntry = NGUITools.AddChild(outcomeGrid.gameObject, outcomePrefab).GetComponent<OutcomeSlider>();
			newEntry.Init(outcome);

			// A duplicate outcome in the list makes Add throw after its slider is already created.
			pairedSliders.Add(outcome, newEntry);
		}

		outcomeGrid.Reposition();

		UpdateAll();
	}

	public void UpdateSlider(TacticOutcome outcome)
	{
		// Only outcomes passed to the latest GenerateOutcomeSliders call are keys here.
		pairedSliders[outcome].UpdateSlider();
	}

	public void UpdateAll()
	{
		foreach(OutcomeSlider outcomeBar in pairedSliders.Values)
		{
			outcomeBar.UpdateSlider();
		}
	}

	public void Show()
	{
		alphaTweener.PlayForward();
	}

	public void Hide()
	{
		alphaTweener.PlayReverse();
	}
}

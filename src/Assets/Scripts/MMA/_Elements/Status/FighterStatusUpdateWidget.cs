/*
 * Binds a status widget to one fighter. UpdateTimers reads the seconds left of the fighter's
 * training or resting, UpdateStatus turns them into a Status, and the fighter's ActivityChanged
 * event re-runs UpdateTimers until the widget is destroyed or rebound.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helper;
using Assets.Scripts.User;

public class FighterStatusUpdateWidget : StatusUpdateWidgetBase
{
	private FighterInfo fighter;

	public void Init(FighterInfo _fighter)
	{
		// The previous fighter is unhooked first, so a rebound widget stops reacting to him;
		// _fighter must not be null.
		if (fighter != null)
		{
			fighter.ActivityChanged -= UpdateTimers;
		}
		this.fighter = _fighter;
		fighter.ActivityChanged += UpdateTimers;
		Init();
	}

	// Re-reads why the fighter is busy (training or resting)
	public void UpdateReason()
	{
		UpdateTimers();
	}

	public override void UpdateTimers()
	{
		timeTilTrainingFinished = fighter.IsTraining ? TrainingHelper.Instance.GetTimeToFinish(fighter.ID) : 0;
		timeTilRestingFinished = fighter.IsResting ? RestingHelper.Instance.GetTimeToFinish(fighter.ID) : 0;
		// The listener fires only while some activity still has time left.
		if ((timeTilTrainingFinished > 0 || timeTilRestingFinished > 0) && activityListener != null)
		{
			activityListener();
		}
	}

	protected override Status UpdateStatus()
	{
		if (fighter != null)
		{
			if (fighter.IsTraining)
			{
				// A training whose time has run out shows as ready to collect, while a finished
				// resting falls through to HIDDEN.
				return timeTilTrainingFinished <= 0 ? Status.READYTOCOLLECT : Status.TRAININGLEFT;
			}
			if (fighter.IsResting && timeTilRestingFinished > 0)
			{
				return Status.RESTINGLEFT;
			}
		}

		return Status.HIDDEN;
	}

	void OnDestroy()
	{
		if (fighter != null)
		{
			fighter.ActivityChanged -= UpdateTimers;
		}
	}
}

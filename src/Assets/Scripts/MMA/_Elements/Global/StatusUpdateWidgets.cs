/*
 * Status widget for one bought gym item. It reads the item's remaining training seconds, re-reads
 * them whenever the item's activity changes, and maps the item's training state onto the base
 * countdown statuses.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helper;

public class ItemStatusUpdateWidget : StatusUpdateWidgetBase
{
	private long itemID;
	
	public void Init(long _itemID)
	{
		this.itemID = _itemID;
		boughtItem.ActivityChanged += UpdateTimers;
		Init();
	}
	
	GymBoughtItem boughtItem
	{
		get
		{
			return GymManager.Instance.Gym.GetBoughtItem(itemID);
		}
	}
	
	public override void UpdateTimers ()
	{
		timeTilTrainingFinished = TrainingHelper.Instance.GetTimeToItemFinish(itemID);
		if(timeTilTrainingFinished > 0 && activityListener != null)
		{
			activityListener();
		}
	}
	
	/// <summary>
	/// When a training is found, the widget shows ready or a countdown depending on the remaining
	/// seconds. With no training, an item in use is unavailable, and anything else, including a
	/// missing item, is hidden.
	/// </summary>
	protected override Status UpdateStatus()
	{
		if(boughtItem != null)
		{
			var training = TrainingHelper.Instance.GetTraining(TrainingComponent.ITEM, itemID);

			if(!training.Equals(default(TrainingHelper.TimingModel)))
			{
				if(timeTilTrainingFinished <= 0)
				{
					return Status.READYTOCOLLECT;
				}
				else if(timeTilTrainingFinished > 0)
				{
					return Status.TRAININGLEFT;
				}
			}
			else if(boughtItem.InUse)
			{
				return Status.UNAVAILABLE;
			}
		}
		
		return Status.HIDDEN;
	}
	
	void OnDestroy()
	{
		if(boughtItem != null)
		{
			boughtItem.ActivityChanged -= UpdateTimers;
		}
	}
}

/*
 * Base countdown widget: subclasses supply UpdateStatus and UpdateTimers. Update polls the status
 * about once a second, shows or hides statusObject, and counts the cached seconds down locally
 * between refreshes. While a finish flash plays, polling stops until FlashFinished is called.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helper;

public class StatusUpdateWidgetBase : MonoBehaviour
{
	public GameObject statusObject;
	public UILabel timeLabel;
	
	[SerializeField]
	protected bool bigElement;
	
	[SerializeField]
	protected bool finishFlash;
	[SerializeField]
	protected Animator flashAnim;
	
	float lastCheck;
	protected int timeTilTrainingFinished = 0;
	protected int timeTilRestingFinished = 0;
	
	public bool flashing;
	
	public enum Status
	{
		TRAININGLEFT, RESTINGLEFT, READYTOCOLLECT, UNAVAILABLE, HIDDEN
	}
	
	Status currentStatus;
	protected Action activityListener;
	
	/// <summary>
	/// Setting lastCheck to 1 makes the first Update poll at once instead of a second later.
	/// </summary>
	public void Init()
	{
		UpdateTimers();
		lastCheck = 1.0f;
	}
	
	public virtual void UpdateTimers()
	{
		
	}
	
	void Update()
	{
		// lastCheck is reset to zero rather than reduced by one, so each tick lasts at least one
		// second. While flashing is set, the display is frozen.
		if(lastCheck >= 1.0f && !flashing)
		{
			lastCheck = 0.0f;
			currentStatus = UpdateStatus();
			
			// ShowWidget runs before the switch for every status, so a HIDDEN widget is switched
			// on and then off in the same frame.
			ShowWidget();
			
			switch(currentStatus)
			{
			case Status.TRAININGLEFT:
				// The cached seconds are decremented before display, so 90 from UpdateTimers shows
				// as 89 on the first tick. ShowTimeString shows the loading text for negative
				// values.
				timeTilTrainingFinished--;
				ShowTimeString(timeTilTrainingFinished);
				break;
			case Status.RESTINGLEFT:
				timeTilRestingFinished--;
				ShowTimeString(timeTilRestingFinished);
				break;
			case Status.READYTOCOLLECT:
				ReadyToCollect();
				break;
			case Status.HIDDEN:
				HideWidget();
				break;
			case Status.UNAVAILABLE:
				ShowUnavailableString();
				break;
			}
		}
		
		lastCheck += Time.deltaTime;
	}

	public Status GetStatus()
	{
		return currentStatus;
	}

	protected virtual Status UpdateStatus()
	{
		return Status.HIDDEN;
	}

	
	void HideWidget()
	{
		if(statusObject.activeInHierarchy)
		{
			statusObject.SetActive(false);
		}
	}
	
	void ShowWidget()
	{
		if(!statusObject.activeSelf)
		{
			statusObject.SetActive(true);
		}
	}
	
	protected virtual void ShowTimeString(int time)
	{
		statusObject.SetActive(true);
		if(time < 0)
		{
			timeLabel.text = I2.Loc.ScriptLocalization.Screens_Popup.game_loading;
		}
		else
		{
			if(bigElement)
			{
				timeLabel.text = string.Format(I2.Loc.ScriptLocalization.Game_Common.availableIn, Util.IntToTimeString(time, 2));
			}
			else
			{
				timeLabel.text = Util.IntToTimeString(time, 2);
			}
		}
	}
	
	void ShowUnavailableString()
	{
		statusObject.SetActive(true);
		timeLabel.text = I2.Loc.ScriptLocalization.Game_Item.notAvailable;
	}
	
	public void AttachActivityListener(Action listener)
	{
		activityListener = listener;
	}
	
	protected virtual void ReadyToCollect()
	{
		statusObject.SetActive(true);
		timeLabel.text = I2.Loc.ScriptLocalization.Game_Common.readyToCollect;
		ToggleCollectableLook();
	}
	
	void ToggleCollectableLook()
	{
		if(statusObject.GetComponent<UIWidget>() != null)
		{
			statusObject.GetComponent<UIWidget>().color = new Color32(255,255,255,195);
		}

		if(timeLabel.GetComponent<TweenColor>() != null)
		{
			timeLabel.GetComponent<TweenColor>().enabled = true;
		}
	}
	
	protected void FinishFlash()
	{
		// Nothing happens unless statusObject is active in the hierarchy and an animator is set;
		// in that case polling simply continues.
		if(statusObject != null && statusObject.activeInHierarchy && flashAnim != null)
		{
			flashAnim.SetTrigger("flash");
			flashing = true;
		}
	}
	
	public void FlashFinished()
	{
		statusObject.SetActive(false);
		flashing = false;
	}
}

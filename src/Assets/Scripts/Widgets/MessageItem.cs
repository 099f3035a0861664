/*
 * GhostSlider animates a progress bar from a start value to a target value in a loop. Each frame,
 * progress grows by speed and the bar follows an eased curve until progress reaches 1. The thumb
 * then fades, and once progress passes 1.5 the cycle restarts with the thumb at half alpha.
 * UpdateStartPoint stops the loop when the start equals the target.
 */
using System.Collections;
using UnityEngine;

public class GhostSlider : MonoBehaviour
{

	[SerializeField]
	private UIProgressBar theBar;
	private float startValue;

	[SerializeField]
	private float speed;
	private float progress;
	private UISprite thumb;
	private bool shouldSlide = true;

	private float targetValue = 1;

	public void Init(float _from, float _to)
	{
		startValue = _from;
		targetValue = _to;
		// Stopping by string name ends a Slide that was started by name, so calling Init again
		// restarts the loop instead of running two.
		StopCoroutine("Slide");
		StartCoroutine("Slide");
	}

	public void UpdateSpeed(float speed)
	{
		this.speed = speed;
	}

	public void UpdateStartPoint(float _from)
	{
		startValue = _from;
		if (startValue == targetValue)
		{
			shouldSlide = false;
		}
		else
		{
			shouldSlide = true;
		}
	}

	/// <summary>
	/// Speed is applied per frame, so 0.02 reaches the target after about 50 frames. Between
	/// progress 1 and 1.5 the thumb alpha runs from 1 down to 0.5.
	/// </summary>
	private IEnumerator Slide()
	{
		progress = 0F;
		thumb = theBar.thumb.GetComponent<UISprite>();
		while (shouldSlide)
		{
			progress += speed;
			if (progress <= 1)
			{
				theBar.value = Mathfx.Sinerp(startValue, targetValue, progress);
			}
			if (progress > 1F)
			{
				thumb.alpha = 2 - progress;
			}
			yield return new WaitForEndOfFrame();
			if (progress > 1.5f)
			{
				thumb.alpha = .5f;
				progress = 0;
			}
		}  
	}
}

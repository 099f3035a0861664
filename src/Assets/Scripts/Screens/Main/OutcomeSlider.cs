/*
 * Shows one tactic outcome as a labelled bar and eases the bar toward the outcome's fill value
 * over the frames after UpdateSlider is called.
 */
using UnityEngine;
using System.Collections;

public class OutcomeSlider : MonoBehaviour
{
	[SerializeField]
	private UIProgressBar theBar;
	[SerializeField]
	private UILabel nameLabel;

	private TacticOutcome myOutcome;

	//animation
	[SerializeField]
	float tweenSpeed;

	float oldValue;
	float newValue;
	bool sliding = false;
	bool restart = false;
	float progress;

	//animation

	public void Init(TacticOutcome outcome)
	{
		nameLabel.text = outcome.name;
		theBar.value = outcome.GetFillValue();
		myOutcome = outcome;
	}

	/// <summary>
	/// The tween starts from the bar's current value, so a call during a slide continues from
	/// wherever the bar is; the restart flag makes Update reset progress to 0.
	/// </summary>
	public void UpdateSlider()
	{
		oldValue = theBar.value;
		newValue = myOutcome.GetFillValue();

		if (!sliding)
		{
			sliding = true;
			progress = 0f;
		}
		else
		{
			restart = true;
		}
	}

	IEnumerator TweenSlider()
	{
		float progress = 0f;
		while (progress < 1f)
		{
			progress += Time.deltaTime * tweenSpeed;

			//health tween
			theBar.value = Mathfx.Sinerp(oldValue, newValue, progress);

			Debug.Log(progress);

			if (restart == true)
			{
				restart = false;
				progress = 0f;
			}

			yield return new WaitForEndOfFrame();
		}

		sliding = false;
	}

	void Update()
	{
		if (sliding == true)
		{
			if (progress < 1f)
			{
				// Progress grows by tweenSpeed per second, so a tweenSpeed of 2 finishes in about
				// half a second.
				progress += Time.deltaTime * tweenSpeed;

				//health tween
				theBar.value = Mathfx.Sinerp(oldValue, newValue, progress);
			}
			if (restart == true)
			{
				restart = false;
				progress = 0f;
			}
			if (progress >= 1f)
			{
				sliding = false;
			}
		}
	}
}

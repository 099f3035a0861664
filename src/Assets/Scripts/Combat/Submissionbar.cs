/*
 * Animated submission meter. ChangeSubmission adds to a target total, and Update moves the
 * progress bar toward target / fullSubmission at a fixed rate, starting randomised shake
 * animations as it fills. A total of exactly 100 turns on a flashing overlay whose blink loop runs
 * until Init resets the meter. ReadyForFinish reports when the displayed bar has caught up with
 * the target.
 */
using UnityEngine;
using System.Collections;

public class Submissionbar : MonoBehaviour
{
	/// <summary>
	/// Fill rate in bar units per second, so going from 0 to 0.5 takes 5 seconds. It is also the
	/// duration of the final settle leg of Shake.
	/// </summary>
	private const float INC_SPEED = 0.1f;
	public UIProgressBar submissionBar;
	public UIProgressBar flashBar;
	private float currentSubmission;
	/// <summary>
	/// Countdown to the next shake while the bar is filling. Each time a shake starts, it is reset
	/// to a random value between the two frequency limits.
	/// </summary>
	private float randomShakingTime;
	/// <summary>
	/// Rest position captured in Awake; every shake moves relative to it and returns to it.
	/// </summary>
	private Vector3 startPosition;
	private Coroutine flashRoutine;

	/// <summary>
	/// Shake amplitude in local units, blended from minShake at an empty bar to maxShake at a full
	/// one. With the defaults, a half-full bar shakes by 8.
	/// </summary>
	[SerializeField]
	private float minShake = 4f;
	[SerializeField]
	private float maxShake = 12f;
	[SerializeField]
	private float minShakeFrequency = 0.225f;
	[SerializeField]
	private float maxShakeFrequency = 0.300f;

	public float fullSubmission = 100f;
	
	public bool ReadyForFinish {
		get {
			return submissionBar.value >= currentSubmission/fullSubmission;
		}
	}

	private void Awake ()
	{
		startPosition = transform.localPosition;
	}

	public void Init ()
	{
		currentSubmission = 0;
		flashBar.gameObject.SetActive (false);
		// Stops a blink left over from an earlier submission, so the hidden flash bar is no longer
		// tweened.
		if (flashRoutine != null) {
			StopCoroutine (flashRoutine);
			flashRoutine = null;
		}
		SetBarGraphics ();
	}

	public void ChangeSubmission (float change)
	{
		currentSubmission += change;

		// Compared against the literal 100, not fullSubmission. The flash starts at alpha 0 so
		// FlashBlink can fade it in.
		if (currentSubmission == 100f) {
			flashBar.gameObject.SetActive (true);
			flashBar.gameObject.GetComponent<UIWidget>().alpha = 0;
			flashRoutine = StartCoroutine (FlashBlink ());
		}
	}

	private void Update ()
	{
		if (submissionBar.value < currentSubmission / fullSubmission) {
			submissionBar.value += INC_SPEED * Time.deltaTime;
			// The flash overlay follows the fill, so it lines up with the bar when it appears.
			flashBar.value = submissionBar.value;
			if (randomShakingTime <= 0) {
				StartCoroutine (Shake ());
				randomShakingTime = Random.Range (minShakeFrequency, maxShakeFrequency);
			} else {
				randomShakingTime -= Time.deltaTime;
			}
		}
	}

	private void UpdateValueCallback (float val)
	{
		submissionBar.value = val;
	}

	private void OnTweenComplete ()
	{
		transform.localPosition = startPosition;
	}


	private void SetBarGraphics ()
	{
		submissionBar.value = currentSubmission / fullSubmission;
	}


	/// <summary>
	/// Fades in over 0.4 s, then pulses alpha between 0.7 and 1 every 0.2 s with no end; only
	/// StopCoroutine in Init stops it.
	/// </summary>
	private IEnumerator FlashBlink ()
	{
		TweenAlpha.Begin (flashBar.gameObject, 0.4f, 1f, 0);
		yield return new WaitForSeconds (0.4f);
		while (true) {
			TweenAlpha.Begin (flashBar.gameObject, 0.2f, 0.7f, 0);
			yield return new WaitForSeconds (0.2f);
			TweenAlpha.Begin (flashBar.gameObject, 0.2f, 1f, 0);
			yield return new WaitForSeconds (0.2f);
		}

	}

	IEnumerator Shake ()
	{
		var animationValue = 0.075f;
		float animationTime = 0;
		var rotation2 = Quaternion.identity;
		// The int overload gives 5 to 9 shake pairs. Each leg lasts about 0.075 s, because
		// animationTime grows by deltaTime / 0.075 each frame.
		var animationCount = Random.Range (5, 10);
		var position2 = Vector3.zero;
		var shake = 0f;
		for (int i = 0; i < animationCount; i++) {
			animationTime = 0;
			shake = Mathf.Lerp (minShake, maxShake, submissionBar.value);
			var rotation1 = Quaternion.AngleAxis (Random.Range (0, 1), Vector3.forward);
			var position1 = startPosition + new Vector3 (Random.Range (-shake, shake), Random.Range (-shake, shake), 0f);
			while (animationTime < 1) {
				gameObject.transform.rotation = Quaternion.Lerp (Quaternion.identity, rotation1, animationTime);
				gameObject.transform.localPosition = Vector3.Lerp (startPosition, position1, animationTime);

				animationTime += Time.deltaTime / animationValue;
				yield return new WaitForEndOfFrame ();
			}

			shake = Mathf.Lerp (minShake, maxShake, submissionBar.value);
			animationTime = 0;
			rotation2 = Quaternion.AngleAxis (Random.Range (0, -1), Vector3.forward);
			position2 = startPosition + new Vector3 (Random.Range (-shake, shake), Random.Range (-shake, shake), 0f);
			while (animationTime < 1) {
				gameObject.transform.rotation = Quaternion.Lerp (rotation1, rotation2, animationTime);
				gameObject.transform.localPosition = Vector3.Lerp (position1, position2, animationTime);

				animationTime += Time.deltaTime / animationValue;
				yield return new WaitForEndOfFrame ();
			}
		}

		// Settles back to rest over about 0.1 s, then snaps exactly to identity and startPosition
		// to remove any overshoot.
		animationTime = 0;
		while (animationTime < 1) {
			gameObject.transform.rotation = Quaternion.Lerp (rotation2, Quaternion.identity, animationTime);
			gameObject.transform.localPosition = Vector3.Lerp (position2, startPosition, animationTime);

			animationTime += Time.deltaTime / INC_SPEED;
			yield return new WaitForEndOfFrame ();
		}
		gameObject.transform.rotation = Quaternion.identity;
		transform.localPosition = startPosition;
	}
}

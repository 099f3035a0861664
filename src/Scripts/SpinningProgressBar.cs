/*
 * Loops a three-phase animation for the progress value given to Init. First the fill sprite sweeps
 * from 0 up to progress while the thumb turns with it. Next the full sprite fades in over it.
 * After a one-second pause, the full sprite spins once and empties during the last progress-sized
 * share of the turn. Each phase lasts about 1/speed seconds.
 */
using System.Collections;
using UnityEngine;

public class SpinningProgressBar : MonoBehaviour
{
	private float progress;

	private bool fillUp;

	private bool fade;

	private bool chill;

	private bool spin;

	[SerializeField]
	private UISprite fill;

	[SerializeField]
	private UISprite full;

	[SerializeField]
	private float speed;

	[SerializeField]
	private GameObject thumb;

	private Color32 originalColor;

	public bool debugged;

	public void Init(float _p)
	{
		this.originalColor = this.fill.color;
		this.progress = _p;
		// The thumb is shown only for progress strictly between 0 and 1.
		this.thumb.SetActive(this.progress > 0f && this.progress < 1f);
		base.StartCoroutine("Animate");
	}

	private IEnumerator Animate()
	{
		bool animating = true;
		while (animating)
		{
			this.fillUp = true;
			float lerp = 0f;
			float firstPartRotation = 0f;
			this.full.fillAmount = this.progress;
			this.full.color = new Color(1f, 1f, 1f, 0f);
			this.fill.color = Color.white;
			while (this.fillUp)
			{
				lerp += Time.deltaTime * this.speed;
				this.fill.fillAmount = Mathf.Lerp(0f, this.progress, lerp);
				if (this.thumb != null)
				{
					float rotation = Mathf.Lerp(0f, 360f, this.fill.fillAmount);
					this.thumb.transform.localEulerAngles = new Vector3(0f, 0f, -rotation);
				}
				// Mathf.Lerp clamps t, so the frame where lerp passes 1 just holds the end value.
				if (lerp > 1f)
				{
					this.fillUp = false;
				}
				yield return 0;
			}
			lerp = 0f;
			firstPartRotation = this.thumb.transform.localEulerAngles.z;
			this.fade = true;
			while (this.fade)
			{
				lerp += Time.deltaTime * this.speed;
				this.full.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, lerp));
				if (lerp > 1f)
				{
					this.fade = false;
				}
				yield return 0;
			}
			this.fill.color = new Color(1f, 1f, 1f, 0f);
			yield return new WaitForSeconds(1f);
			lerp = 0f;
			this.spin = true;
			while (this.spin)
			{
				lerp += Time.deltaTime * this.speed;
				this.full.transform.eulerAngles = new Vector3(0f, 0f, -360f * Mathf.Lerp(0f, 1f, lerp));
				// Example with progress 0.25: emptying starts at lerp 0.75 and is half done (fill
				// 0.125) at lerp 0.875. Before that, the thumb angle is Lerp(360, 0, lerp + 0.25),
				// which starts at 270, the same angle as the -90 left by the first phase.
				if (lerp > 1f - this.progress)
				{
					this.full.fillAmount = Mathf.Lerp(this.progress, 0f, Mathf.InverseLerp(1f - this.progress, 1f, lerp));
				}
				else if (this.thumb != null)
				{
					float rotation2 = Mathf.Lerp(360f, 0f, lerp + this.progress);
					if (this.debugged)
					{
						UnityEngine.Debug.Log(string.Concat(new object[]
						{
							"RotationLerp: ",
							rotation2,
							". FirstPartRotation: ",
							firstPartRotation,
							". Lerp: ",
							lerp
						}));
					}
					this.thumb.transform.localEulerAngles = new Vector3(0f, 0f, rotation2);
				}
				if (lerp > 1f)
				{
					this.spin = false;
				}
				yield return 0;
			}
			// Yields once before the cycle starts over.
			yield return new WaitForSeconds(0f);
		}
		yield break;
	}
}

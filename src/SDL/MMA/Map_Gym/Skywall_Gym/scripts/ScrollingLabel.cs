/*
 * A label wider than its panel moves back and forth with eased motion, pausing at each end. A
 * label that fits is placed once instead and does not move.
 */
using System.Collections;
using UnityEngine;

public class ScrollingLabel : MonoBehaviour
{
	[SerializeField]
	private UIPanel panel;

	[SerializeField]
	private UILabel label;

	[SerializeField]
	private float speed;

	[SerializeField]
	private float pauseDuration;

	private float difference;

	public float offset;

	private void Start()
	{
		this.Init();
	}

	public void Init()
	{
		this.difference = this.label.width - this.panel.width;
		if (this.difference > 0f)
		{
			base.StartCoroutine("Scroll");
		}
		else
		{
			// Example: a panel of 200 and a label of 120 give x = -40, shifting the label left by
			// half the spare width.
			this.label.transform.localPosition = new Vector3(-(this.panel.width / 2f - this.label.width / 2), 0f, 0f);
		}
	}

	private IEnumerator Scroll()
	{
		bool scrolling = true;
		this.offset = 0f;
		bool positive = true;
		while (scrolling)
		{
			// An offset from 0 to 1 maps through SmoothStep to a position from -difference/2 to
			// difference/2; speed is offset units per second, so one sweep takes about 1/speed
			// seconds.
			this.label.transform.localPosition = new Vector3(Mathf.SmoothStep(0f - this.difference / 2f, this.difference / 2f, this.offset), 0f, 0f);
			this.offset = ((!positive) ? (this.offset - this.speed * Time.deltaTime) : (this.offset + this.speed * Time.deltaTime));
			if (this.offset > 1f || this.offset < 0f)
			{
				this.offset = Mathf.Clamp01(this.offset);
				positive = !positive;
				yield return new WaitForSeconds(this.pauseDuration);
			}
			yield return 0;
		}
		yield break;
	}
}

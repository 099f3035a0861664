/*
 * Stretches its X scale by the parent sprite's current width relative to its width at Awake, times
 * the sprite's fill amount.
 */
using UnityEngine;

public class DynamicParticleSize : MonoBehaviour
{
	private UISprite parent;

	private float originalWidgetWidth;

	private void Awake()
	{
		this.parent = base.GetComponentInParent<UISprite>();
		this.originalWidgetWidth = this.parent.width;
	}

	private void FixedUpdate()
	{
		// Example: width 200 against an original 100 at half fill gives a scale of 1.
		base.transform.localScale = new Vector3(this.parent.width / this.originalWidgetWidth * this.parent.fillAmount, 1f, 1f);
	}
}

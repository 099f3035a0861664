/*
 * Pulses the child mesh material's grey level between 0.8 and 1, reversing whenever mod passes 0
 * or 1.
 */
using UnityEngine;

public class SelectionBlinker : MonoBehaviour
{
	private Material mat;

	private float mod;

	private float mod2;

	private bool positive = true;

	private void Start()
	{
		this.mat = base.GetComponentInChildren<MeshRenderer>().material;
	}

	private void Update()
	{
		// mod2 is both the brightness and the rate at which mod moves per second, so the pulse
		// moves more slowly near the dim end.
		this.mod2 = Mathf.SmoothStep(0.8f, 1f, this.mod);
		this.mod = ((!this.positive) ? (this.mod - this.mod2 * Time.deltaTime) : (this.mod + this.mod2 * Time.deltaTime));
		this.mat.color = new Color(this.mod2, this.mod2, this.mod2);
		if (this.mod > 1f || this.mod < 0f)
		{
			this.mod = Mathf.Clamp01(this.mod);
			this.positive = !this.positive;
		}
	}
}

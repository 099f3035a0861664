/*
 * Shows an energy meter: start-up tweens the fill to full, and each expense snaps the fill to the
 * reported energy, puts a cost bar at the fill's edge and shrinks it to zero.
 */
using UnityEngine;

public class Energybar : MonoBehaviour
{
	public UIProgressBar energyBar;

	public UIProgressBar costBar;

	public UIWidget background;

	public UIWidget flashFx;

	public float fullEnergy = 100f;

	private Transform costTransform;

	private float currentEnergy;

	private float barWidth;

	private bool isTweening;

	private void Start()
	{
		// Width in local units, used to turn a fill fraction into an x position.
		barWidth = background.localSize.x;
		costTransform = costBar.GetComponentInChildren<Transform>();
		Spawn();
	}

	private void Spawn()
	{
		currentEnergy = fullEnergy;
		UpdateEnergy();
	}

	public void ExpendEnergy(float cost, float current)
	{
		currentEnergy = current;
		DamageEnergy(cost);
	}

	private void UpdateEnergy()
	{
		// The fill runs from 0 to 1 and starts after 0.2 s, lasting 0.5 s.
		LeanTween.value(base.gameObject, UpdateEnergyCallback, energyBar.value, currentEnergy / fullEnergy, 0.5f).setEase(LeanTweenType.easeOutExpo).setDelay(0.2f)
			.setOnComplete(OnTweenComplete);
	}

	private void DamageEnergy(float dmg)
	{
		energyBar.value = currentEnergy / fullEnergy;
		costBar.value = dmg / fullEnergy;
		if (isTweening)
		{
			// Stops any tween still running on this object so an older one can't overwrite the new
			// cost value.
			LeanTween.cancel(base.gameObject);
		}
		LeanTween.value(base.gameObject, UpdateValueCallback, costBar.value, 0f, 0.5f).setEase(LeanTweenType.easeOutExpo).setDelay(0.2f)
			.setOnComplete(OnTweenComplete);
		isTweening = true;
		float fillRatio = energyBar.value;
		float costX = fillRatio * barWidth;
		float y = costTransform.localPosition.y;
		float z = costTransform.localPosition.z;
		// E.g. current 60 of 100 with width 200 puts the cost bar at x 119.
		costTransform.localPosition = new Vector3(costX - 1f, y, z);
	}

	private void UpdateEnergyCallback(float val)
	{
		energyBar.value = val;
	}

	private void UpdateValueCallback(float val)
	{
		costBar.value = val;
	}

	private void OnTweenComplete()
	{
		isTweening = false;
	}

	private void FixedUpdate()
	{
	}

	private void Update()
	{
	}
}

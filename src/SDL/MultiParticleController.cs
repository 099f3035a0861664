/*
 * Scales each particle system's amount by a level, for one-shot bursts and for looping emission
 * rates; emitAmount[i] pairs with parts[i].
 */
using UnityEngine;

public class MultiParticleController : MonoBehaviour
{
	public ParticleSystem[] parts;

	public float[] emitAmount;

	public void OneShotAll(float _lvl)
	{
		for (int i = 0; i < this.parts.Length; i++)
		{
			// The count is truncated, so 7 at level 0.5 emits 3.
			this.parts[i].Emit((int)(this.emitAmount[i] * _lvl));
		}
	}

	public void SetPowerOfLoopers(float _lvl)
	{
		for (int i = 0; i < this.parts.Length; i++)
		{
			ParticleSystemExtension.SetEmissionRate(this.parts[i], this.emitAmount[i] * _lvl);
		}
	}
}

/*
 * Adds extension methods that turn a particle system's emission on or off and get or set the
 * maximum constant of its emission rate.
 */
using UnityEngine;

public static class ParticleSystemExtension {
	public static void EnableEmission(this ParticleSystem particleSystem, bool enabled) {
		ParticleSystem.EmissionModule emission = particleSystem.emission;
		emission.enabled = enabled;
	}

	public static float GetEmissionRate(this ParticleSystem particleSystem) {
		return particleSystem.emission.rate.constantMax;
	}

	public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate) {
		ParticleSystem.EmissionModule emission = particleSystem.emission;
		ParticleSystem.MinMaxCurve rate = emission.rate;
		// MinMaxCurve is a struct, so the changed copy must be assigned back to emission.rate to
		// take effect.
		rate.constantMax = emissionRate;
		emission.rate = rate;
	}
}

using UnityEngine;

/// <summary>
/// Eased interpolations
/// </summary>
public static class Mathfx
{
	// ease out: fast start, slow end
	public static float Sinerp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}

	// ease in: slow start, fast end
	public static float Coserp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, 1.0f - Mathf.Cos(value * Mathf.PI * 0.5f));
	}
}

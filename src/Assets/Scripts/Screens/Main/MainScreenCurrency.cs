/*
 * Restarts every child UI tweener from its beginning and turns on the optional smoke particles,
 * which a delayed DisableParticles call switches off again one second later.
 */
using UnityEngine;

/// <summary>
/// Plays different animations on currency buttons for different reason
/// </summary>

public class MainScreenCurrency : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem smoke;

	public void Animate()
	{

        foreach (var tweenerr in gameObject.GetComponentsInChildren<UITweener>())

		{
			tweenerr.ResetToBeginning();
			tweenerr.PlayForward();
		}

		if (smoke != null)
		{
			smoke.gameObject.SetActive(true);
		}

		Invoke("DisableParticles", 1f);
	}

	private void DisableParticles()
	{
		if (smoke != null)
		{
			smoke.gameObject.SetActive(false);
		}
	}
}

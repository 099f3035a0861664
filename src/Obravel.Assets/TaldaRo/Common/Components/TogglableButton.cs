/*
 * Switches a button between its active and inactive look and input: EnableButton toggles the
 * collider, runs tweens forward or in reverse, enables the scale tween and sets particle emission,
 * skipping calls that repeat the last state. SetColor tints the glow sprite and the particles'
 * start color.
 */
using UnityEngine;

/// <summary>
/// Use the tweeners and tween alphas to set what you want. Only glow tween is obligatory when using tween alpha.
/// </summary>
public class TogglableButton : MonoBehaviour
{
	[SerializeField]
	private BoxCollider myCollider;
	[SerializeField]
	private MultiTweener multiTweener;
	[SerializeField]
	private TweenAlpha glowTween;
	[SerializeField]
	private TweenAlpha alphaTween;
	[SerializeField]
	private TweenScale scaleTween;
	[SerializeField]
	private ParticleSystem particles;
	[SerializeField]
	private float emissionRate;
    /// <summary>
    /// Nullable, so the first EnableButton call always applies.
    /// </summary>
    private bool? current;

    public void EnableButton(bool _enabled)
	{

        // Repeating the current state returns early, so tweens are not restarted.
        if (_enabled == current) return;

        current = _enabled;

		if (myCollider != null)
		{
			myCollider.enabled = _enabled;
		}

		// When a MultiTweener is assigned, it replaces the separate alpha and glow tweens.
		if (multiTweener != null)
		{
			if (_enabled)
			{
				multiTweener.TweenAll();
			}
			else
			{
				multiTweener.TweenAllReverse();
			}
		}
		else
		{
			if (alphaTween != null)
			{
				if (_enabled)
				{
					alphaTween.PlayForward();
				}
				else
				{
					alphaTween.PlayReverse();
				}
			}
			if (glowTween != null)
			{
				if (_enabled)
				{
					glowTween.PlayForward();
				}
				else
				{
					glowTween.PlayReverse();
				}
			}
		}

		if (scaleTween!=null)
		{
			scaleTween.enabled = _enabled;
		}
		if (particles!=null)
		{
			// Disabling sets emission to zero.
			particles.SetEmissionRate(_enabled ? emissionRate : 0f);
		}


	}

	public void SetColor(Color32 col)
	{
		// Requires glowTween to be assigned with a UISprite on its object.
		glowTween.GetComponent<UISprite>().color = col;
		if (particles != null)
		{
			ParticleSystem.MainModule main = particles.main;
			main.startColor = (Color)col;
		}
	}
}

/*
 * Shows a fighter's health as an NGUI progress bar with a trailing damage strip, a number label
 * and particles. SetMaxValue then Reset prime it. TakeDamage snaps the main fill to the new share,
 * starts or restarts LerpDamageFill to ease the strip down after half a second, and fires cap,
 * fade and particle effects. Regenerate eases the main fill upward through LerpRegenerate but is
 * ignored while a damage strip animates. All fills are fractions of maxHealth taken from the value
 * helpers.
 */
using UnityEngine;
using System.Collections;

public class HealthBarV2 : MonoBehaviour
{
    #region Inspector Serialized Fields

    [SerializeField]
    private UIProgressBar mainFill, damageFill;
    [SerializeField]
    private MultiParticleController particleController;
    [SerializeField]
    private UILabel healthLabel;
    [SerializeField]
    private UISprite mainFillCap, damageFillFade, damageFillCap;
    [SerializeField]
    private Transform particleParent;
    [SerializeField]
    private GameObject deathstroke;

    #endregion

    #region Private Fields

    /// <summary>
    /// Raw health amounts; NewHealth, OldHealth and Damage turn them into fractions of maxHealth.
    /// </summary>
    private float maxHealth, oldHealth, newHealth;
    private int fadeStartWidth;
    /// <summary>
    /// Set true only by LerpDamageFill and cleared when it finishes; Regenerate checks it.
    /// </summary>
    private bool lerping;

    /// <summary>
    /// Both speeds are added once per frame, not per second. Regeneration therefore reaches its
    /// target within 100 frames, and a damage strip empties in about 20 frames after its delay.
    /// </summary>
    private float regenSpeed = 0.01f;
    private float damageLerpSpeed = 0.05f;

    #endregion



    #region Public Methods

    /// <summary>
    /// Needs SetMaxValue first, because it copies maxHealth into both health values. It also
    /// records the fade's full width and, after 3 seconds, swaps the label for the max health
    /// number.
    /// </summary>
    public void Reset()
    {
        this.newHealth = this.oldHealth = this.maxHealth;
        this.fadeStartWidth = this.damageFillFade.width;

        Invoke("SwitchToNumbers", 3);
    }

 

    private void SwitchToNumbers()
    {
        // Replaces the label only while it still shows the localized word for health, so a number
        // already set by damage or regeneration is kept.
        if(this.healthLabel.text == I2.Loc.ScriptLocalization.Game_Skills.health)
            this.healthLabel.text = this.GetHealthString(this.maxHealth);
    }

    private string GetHealthString(float health)
    {
        // Rounds up and never goes below zero: 12.2 shows 13, and -3.5 shows 0.
        return Mathf.Max(0, Mathf.CeilToInt(health)).ToString();
    }

    /// <summary>
    /// Mirrors the bar for the right side. Both fills run right to left, pivots and label alignment
    /// move right, sprites are inverted, and the deathstroke, caps and fade get a negative x scale.
    /// Util.ResetTransform runs after each pivot change.
    /// </summary>
    public void Align(bool _left)
    {
        UIProgressBar.FillDirection direction;
        if (_left)
        {
            mainFill.fillDirection = damageFill.fillDirection = direction = UIProgressBar.FillDirection.LeftToRight;
            mainFill.backgroundWidget.pivot = UIWidget.Pivot.Left;
            healthLabel.alignment = NGUIText.Alignment.Left;
        }
        else
        {
            mainFill.fillDirection = damageFill.fillDirection = direction = UIProgressBar.FillDirection.RightToLeft;
            mainFill.backgroundWidget.pivot = UIWidget.Pivot.Right;
            healthLabel.alignment = NGUIText.Alignment.Right;
        }


        Util.ResetTransform(mainFill.backgroundWidget.transform);

        mainFill.foregroundWidget.GetComponent<UISprite>().invert = !_left;


        if (_left)
        {
            damageFill.fillDirection = UIProgressBar.FillDirection.LeftToRight;
            damageFill.foregroundWidget.GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        }
        else
        {
            damageFill.fillDirection = UIProgressBar.FillDirection.RightToLeft;
            damageFill.foregroundWidget.GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;

            var scale = damageFillFade.transform.parent;
            var flipped = new Vector3(-1, 1, 1);

            deathstroke.transform.localScale = flipped;
            mainFillCap.transform.localScale = flipped;
            damageFillCap.transform.parent.localScale = flipped;
            scale.localScale = flipped;
        }

        damageFill.foregroundWidget.GetComponent<UISprite>().invert = !_left;
        Util.ResetTransform(damageFill.foregroundWidget.transform);
    }
	
    public void SetMaxValue(float maxHealth)
    {
        this.maxHealth = maxHealth;
        healthLabel.text = GetHealthString(maxHealth);
    }

	/// <summary>
	/// oldHealth is rebuilt as the pre-hit value from the unclamped healthAfter, while newHealth is
	/// clamped at 0. An overkill therefore shrinks the strip: healthAfter -10 with damage 30 of 100
	/// gives old 20, new 0 and a strip of 0.2.
	/// </summary>
	public void TakeDamage(float damage, float healthAfter)
    {
        float clampedHealth = Mathf.Max(0f, healthAfter);

        this.oldHealth = healthAfter + damage;
        this.newHealth = clampedHealth;
        this.mainFill.value = NewHealth();

        if (newHealth == 0)
            this.damageFillFade.enabled = false;

        healthLabel.text = GetHealthString(healthAfter);

        // A hit during a running strip restarts it from the new damage share instead of stacking
        // coroutines.
        if(lerping)
            ResetAndStartDamageLerp();
        else
            StartCoroutine("LerpDamageFill");

        ParticlesCapsAndFade();
    }

    /// <summary>
    /// While a damage strip animates, a heal changes neither the label nor the fill.
    /// </summary>
    public void Regenerate(float heal, float healthAfter)
    {
        if (!lerping)
        {
            this.oldHealth = healthAfter + heal;
            this.newHealth = healthAfter;
            healthLabel.text = GetHealthString(healthAfter);

            StartCoroutine("LerpRegenerate");
        }
    }



    #endregion


    #region Lerp Mechanics

    /// <summary>
    /// lerping stays true here: the stopped coroutine never reaches its reset line, and the new one
    /// sets it again.
    /// </summary>
    private void ResetAndStartDamageLerp()
    {
        StopCoroutine("LerpDamageFill");
        damageFill.value = 0;
        StartCoroutine("LerpDamageFill");
    }

    private IEnumerator LerpDamageFill()
    {
        this.lerping = true;
        damageFill.gameObject.SetActive(true);
        damageFill.value = Damage();

        yield return new WaitForSeconds(0.5f);

        float progress = 0;
        // Mathf.SmoothStep clamps its t, so once progress reaches 1 the value is exactly 0 and the
        // loop ends.
        while (damageFill.value > 0)
        {
            progress += damageLerpSpeed;
            damageFill.value = Mathf.SmoothStep(Damage() - 0.01f/*hack for sharp end*/, 0f, progress);
            yield return new WaitForEndOfFrame();
        }

        damageFill.gameObject.SetActive(false);
        lerping = false;
    }

    private IEnumerator LerpRegenerate()
    {
        float progress = 0;

        // Eases from the current value, which moves every frame, toward the target. At progress 1
        // it lands exactly on the target and the loop stops.
        while (mainFill.value < NewHealth())
        {
            progress += regenSpeed;
            mainFill.value = Mathf.SmoothStep(mainFill.value, NewHealth(), progress);
            yield return new WaitForEndOfFrame();
        }

        CheckCapVisibility();
    }

    #endregion
    #region Effect Helpers

    private void CheckCapVisibility()
    {
        mainFillCap.enabled = (mainFill.value < 0.98f && mainFill.value > 0.01f);
    }

    private void ParticlesCapsAndFade()
    {
        CheckCapVisibility();
        // Below 10% the fade narrows linearly, so a fill of 0.05 gives half of fadeStartWidth.
        if (mainFill.value < 0.1f)
            damageFillFade.width = (int)(fadeStartWidth * Mathf.InverseLerp(0f, 0.1f, mainFill.value));
        else
            damageFillFade.width = fadeStartWidth;

        // Particle intensity is the damage share of maxHealth, and the particle parent is moved to
        // the controller's position.
        if (particleController != null)
            particleController.OneShotAll(Damage());

        if (particleParent != null)
            particleParent.parent.localPosition = particleController.transform.localPosition;
    }

    #endregion

    #region Value Helpers

    /// <summary>
    /// These divide by maxHealth, so SetMaxValue must set a nonzero value first; with 0, float
    /// division gives infinity or NaN.
    /// </summary>
    private float NewHealth()
    {
        return newHealth / maxHealth;
    }

    private float OldHealth()
    {
        return oldHealth / maxHealth;
    }

    private float Damage()
    {
        float res = (oldHealth - newHealth) / maxHealth;
        return res;
    }

    #endregion
}

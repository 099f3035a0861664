/*
 * Drives an arena health bar on the ArenaBar base. TakeDamage sets the main fill at once to health
 * over maxValue, and on a positive hit it restarts LerpDamage. LerpDamage shows a damage strip
 * sized to the lost share and eases it to zero while particles and the end cap react. Reset must
 * run first, because it records the burn fade width that later hits scale from. LerpDamage moves
 * oldValue up to newValue, so the next strip measures from there.
 */
using UnityEngine;
using System.Collections;
using Obravel.Operations;
using Obravel.Storage;
using Obravel.Logger;
using Common.Models.StorageModels.GridStorageItems;

public class ArenaHealthBar : ArenaBar {

    //-SerializeFields--
    [SerializeField]
    private AnimatedFill dmgBar;
	[SerializeField]
	private MultiParticleController thumb;
    [SerializeField]
    private Transform stars;
    [SerializeField]
    private UISprite healthCap;
    [SerializeField]
    private UISprite dmgCap;
    [SerializeField]
    private UISprite burnFade;
    [SerializeField]
    private UIProgressBar dmgSlider;
    [SerializeField]
    private float capSize;

    //--Private--
    private float dmgStartScale;
    /// <summary>
    /// Full burn fade width, captured by Reset and scaled down by TakeDamage near empty.
    /// </summary>
    private int fadeStartScale;

	void Start () {
	}

	public void Reset()
    {
        progressBar.value = fgFill.fillAmount = 1;
        dmgSlider.value = 0;
        healthCap.enabled = false;
        fadeStartScale = burnFade.width;
    }

	/// <summary>
	/// The bar jumps straight to the new health share. Shares above 1 are clamped, and values below
	/// 0 are not.
	/// </summary>
	public void TakeDamage(float _dmg, float health) {
        newValue = health;

        Log.w("Healthbar input: Damage "+_dmg+" Health: "+health);
        var newFill = (health/maxValue);
        if (newFill > 1) {
            newFill = 1;
            Log.w("[ArenaHealthBar] fill bar value is greater then 1");
        }
        progressBar.value = fgFill.fillAmount = newFill;
        LerpFinished();

        if(!lerping)
			StartCoroutine(LerpFill());
        // Only a positive hit drives the cap, fade, particles and damage strip.
        if (_dmg > 0)
        {
            healthCap.enabled = (progressBar.value < 0.98f && progressBar.value > 0.01f);
            // Below 10% the burn fade narrows linearly: 0.05 gives half of fadeStartScale, and 0
            // gives zero width.
            if (progressBar.value < 0.1f)
                burnFade.width = (int) (fadeStartScale * Mathf.InverseLerp(0,0.1f, progressBar.value));
            else
                burnFade.width = fadeStartScale;
            if (thumb != null)
                thumb.OneShotAll(_dmg / maxValue);
            if(stars != null)
                stars.parent.localPosition = thumb.transform.localPosition;
			    // Stopping by name first means a new hit restarts the strip instead of running two
			    // strips at once.
			    StopCoroutine("LerpDamage");
			    StartCoroutine("LerpDamage");
        }
        else
            newValue = health;
	}

    protected override void LerpFinished()
    {
        healthCap.enabled = (progressBar.value < 0.98f && progressBar.value > 0.01f);
    }

    /// <summary>
    /// On the right side the damage strip fills from the right, its sprite is inverted, and the
    /// cap, damage cap and burn fade are mirrored by a negative x scale.
    /// </summary>
    public override void Align(bool _left)
    {
        base.Align(_left);
        if(_left)
            dmgSlider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
        else 
        {
            dmgSlider.fillDirection = UIProgressBar.FillDirection.RightToLeft;
            dmgBar.GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;

            var scale = burnFade.transform.parent;
            var flipped = new Vector3(-1,1,1);
            healthCap.transform.localScale = flipped;
            dmgCap.transform.parent.localScale = flipped;
            scale.localScale = flipped;
        }
        
        dmgBar.GetComponent<UISprite>().invert = !_left;
        Util.ResetTransform(dmgBar.transform);
    }

    IEnumerator LerpDamage()
    {
        thumb.gameObject.SetActive(true);
        bool dmgLerping = true;

        float progress = 0;
        // Strip width is the lost share minus capSize, clamped to the remaining fill. For example,
        // 100 to 70 of 100 with capSize 0.02 gives 0.28, and 100 to 20 gives 0.78, which is
        // clamped to 0.2.
        dmgStartScale = ((oldValue - newValue) / maxValue) - capSize;
        if (dmgStartScale > progressBar.value)
            dmgStartScale = progressBar.value;
        dmgSlider.value = dmgBar.fillAmount = dmgStartScale;
        oldValue = newValue;
        yield return new WaitForSeconds(0.5f);

        while (dmgLerping)
        {
            // Progress advances by frame time times lerpSpeed, and the loop ends once progress
            // passes 1.
            progress += Time.deltaTime * lerpSpeed;
            dmgBar.fillAmount = Mathf.SmoothStep(dmgStartScale, 0, progress);
            dmgSlider.value = dmgBar.fillAmount;
            if (progress > 1)
                dmgLerping = false;
            else
                yield return 0;
        }

        thumb.gameObject.SetActive(false);
    }
}

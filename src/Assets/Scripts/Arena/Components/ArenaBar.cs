/*
 * Shows a value against a maximum as a progress bar: increases animate and decreases snap. Align
 * sets up the fill. SetMaxValue fills the bar. ModifyValue routes changes through DirectFill or
 * the LerpFill coroutine. Both paths copy the target into oldValue and call the LerpFinished hook.
 */
using UnityEngine;
using System.Collections;

public class ArenaBar : MonoBehaviour {

    //--SerializeFields--
    [SerializeField]
    protected UISprite bg;
    [SerializeField]
    protected UISprite fg;
    [SerializeField]
    protected UIProgressBar progressBar;
    [SerializeField]
    protected UILabel label;
    [SerializeField]
    protected float lerpSpeed;
    [SerializeField]
    private bool inverted;

    //--Other--
    protected bool lerping;

    //--AnimatedFill--
    protected AnimatedFill fgFill;
    public float maxValue, oldValue, newValue;
	
	public float GetMaxValue() {
		return maxValue;
	}
	
	public void SetMaxValue(float _value) {
    	maxValue = _value;
        ResetToFull();
	}
    
    /// <summary>
    /// fgFill is assigned only here, and ResetToFull and both fill paths write to it, so Align must
    /// run before SetMaxValue or ModifyValue.
    /// </summary>
    public virtual void Align(bool _left)
    {
        if(_left)
        {
            progressBar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
            bg.pivot = UIWidget.Pivot.Left;
            label.alignment = NGUIText.Alignment.Left;
        }
        else 
        {
            progressBar.fillDirection = UIProgressBar.FillDirection.RightToLeft;
            bg.pivot = UIWidget.Pivot.Right;
            label.alignment = NGUIText.Alignment.Right;
        }

        Util.ResetTransform(bg.transform);

        fgFill = fg.GetComponent<AnimatedFill>();
        fg.invert = !_left;
    }
	
	/// <summary>
	/// The target is built from oldValue, which changes only when a fill completes. A rise that
	/// arrives during a running lerp replaces the newValue that LerpFill reads each frame.
	/// </summary>
	public virtual void ModifyValue(int _mod) {
		newValue = oldValue + _mod;
        if (_mod < 0)
            DirectFill();
        else if(!lerping)
			StartCoroutine(LerpFill());
	}
	
	public void ResetToFull() {
        newValue = oldValue = maxValue;
		progressBar.value = fgFill.fillAmount = 1;
	}
	
	public void ChangeVisibility(bool _visible) {
		gameObject.SetActive(_visible);
	}
    
    public void DirectFill()
    {
        var newFill = newValue / maxValue;
        progressBar.value = fgFill.fillAmount = newFill;
        oldValue = newValue;
        LerpFinished();
    }
	
	public IEnumerator LerpFill() {
        lerping = true;
        float progress = 0;
		while(lerping){
            progress += Time.deltaTime * lerpSpeed;
			// Eases between the old and new fractions. For example, with maxValue 100, oldValue 40
			// and _mod +20, the fill moves from 0.4 to 0.6 and arrives after 1/lerpSpeed seconds.
			var newFill = Mathf.SmoothStep(oldValue/maxValue, newValue/maxValue, progress);
            progressBar.value = fgFill.fillAmount = newFill;
            if(progress >= 1)
                lerping = false;
            else
			    yield return 0;
		}
       
        oldValue = newValue;
        LerpFinished();
	}

    /// <summary>
    /// Empty here; subclasses override it to act once the bar settles.
    /// </summary>
    protected virtual void LerpFinished()
    {

    }
}

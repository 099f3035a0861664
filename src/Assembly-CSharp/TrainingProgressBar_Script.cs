/*
 * Animates one training-result progress bar in two phases. Init turns the old and new values into
 * fractions of the maximum. FillUp waits a second and starts MoveToOld, which grows the main bar
 * to the old value with easing. MoveToNew then grows the added bar to the new value while counting
 * the label and running sparks, smoke and heat. FinalizeEffects ends both the full run and
 * Interrupt, which jumps straight to the final state. With a feeder delegate, the bar calls it
 * when the new phase starts and reports BarReady from PopBling.
 */
using Common.Enums;
using Common.Helpers;
using Common.Operations;
using System.Collections;
using UnityEngine;

public class TrainingProgressBar_Script : MonoBehaviour, AnimationListener {
    public string skillName;

    public float startValue;
    public float oldValue;
    public float newValue;

    protected float stop1;
    protected float stop2;

    public ParticleSystem sparks;
    public ParticleSystem heat;
    public ParticleSystem smoke;
    public ParticleSystem blast;
    public ParticleSystem smolder;
    public ParticleSystem fireCloud;
    public ParticleSystem heatGlow;
    public ParticleSystem addedBling;
    public UIProgressBar bar;
    public UIProgressBar addedBar;

    public UISprite fill;
    public UISprite thumb;

    public float timeStep;

    protected float speed;
    protected float modSpeed;

    protected float labelCounter;

    protected Animator anim;

    public UILabel label;
    public UILabel addedLabel;
    public UILabel skillHeader;

    public GameObject lensFlarePrefab;
    protected GameObject flare;

    protected TrainingCompleteWindow.BarFeeder feedParent = null;

    public virtual void FillUp() {
        StartCoroutine(MoveToOld());
    }

    public void Init(string _name, float _old, float _new, float _maxValue, TrainingCompleteWindow.BarFeeder _bf) {
        skillName = _name;
        oldValue = _old;
        // Values above the maximum are clamped. For example, old 40, new 70 and max 100 give stop1
        // 0.4 and stop2 0.7.
        newValue = _new < _maxValue ? _new : _maxValue;

        feedParent = _bf;

        skillHeader.text = string.Format("{0}:", skillName);

        anim = GetComponent<Animator>();

        stop1 = oldValue / _maxValue;
        stop2 = newValue / _maxValue;
        // Both speeds are half a time step, measured in bar fraction per step. For example, a
        // timeStep of 0.02 moves the bar by 0.01 on each step.
        modSpeed = speed = timeStep / 2;

        startValue = oldValue;
        bar.value = 0;
        labelCounter = 0f;

        addedLabel.text = string.Format("+{0}", 0);
    }

    protected void FinalizeEffects() {
        sparks.SetEmissionRate(0f);
        smoke.SetEmissionRate(0f);

        heatGlow.SetEmissionRate(0f);
        anim.SetLayerWeight(1, 0f);
        // Heat is left at 6.01, just above the threshold of 6 that Interrupt checks. Once
        // finalized, a bar with a feeder therefore ignores further interrupts.
        heat.SetEmissionRate(6.01f);
        blast.Emit(300);
        smolder.Emit(60);
        fireCloud.Emit(150);
    }

    public virtual void Interrupt(float x = 0) {
        if(heat.GetEmissionRate() < 6 || feedParent == null) {
            StopAllCoroutines();
            gameObject.SetActive(true);

            bar.value = stop1;
            // The added bar covers the gap between the stops, for example 0.7 - 0.4 = 0.3.
            addedBar.value = stop2 - bar.value;
            thumb.alpha = 1;
            anim.SetTrigger("interrupt");
            addedLabel.GetComponent<TweenColor>().enabled = true;

            label.text = newValue.ToString();

            FinalizeEffects();
            PopBling();
        }
    }

    protected IEnumerator MoveToOld() {

        yield return new WaitForSeconds(1f);
        float decelerationPoint = 0.7f;

        while(bar.value < stop1 && bar.value <= 1) {
            // Past 70% of stop1, the step shrinks linearly toward a tenth of speed. With stop1 at
            // 0.4, easing starts at 0.28, and at 0.34 the step is 0.55 × speed.
            if(bar.value > stop1 * decelerationPoint && modSpeed > 0) {
                modSpeed = speed * Mathf.Lerp(1f, 0.1f, Mathf.InverseLerp(stop1 * decelerationPoint, stop1, bar.value));
            }

            bar.value += modSpeed;

            thumb.alpha += 0.1f;

            anim.SetLayerWeight(1, bar.value * 0.5f);

            // The label is scaled against stop2, so at bar = stop1 it reads the old value: 70 ×
            // 0.4 / 0.7 = 40.
            labelCounter = Mathf.Lerp(0, newValue, Mathf.InverseLerp(0, stop2, bar.value));
            label.text = Mathf.RoundToInt(labelCounter).ToString();

            yield return new WaitForSeconds(timeStep);
        }

        fill.fillAmount = bar.value + 0.005f;
        // The new phase is chained from here, so the two phases never run at the same time.
        StartCoroutine(MoveToNew());
        yield break;
    }

    public IEnumerator MoveToNew() {
        if(feedParent != null) {
            feedParent();
            modSpeed = speed * 0.1f;
        } else {
            // Without a feeder, the slow step is scaled by the ratio of the individual maximum to
            // the total maximum from config.
            modSpeed = speed * 0.1f * (ConfigHelper.Get(ConfigTypes.maximum_individual_skills) / ConfigHelper.Get(ConfigTypes.maximum_total_skills));
        }

        // When the values are equal, the effects and the counting loop are skipped, and the method
        // goes straight to finalizing.
        if(oldValue != newValue) {
            sparks.SetEmissionRate(300f);
            smoke.SetEmissionRate(200f);
            heat.SetEmissionRate(40f);
            heatGlow.SetEmissionRate(15f);

            flare = Instantiate(lensFlarePrefab);
            flare.transform.position = thumb.transform.position;
            if(feedParent == null)
                flare.gameObject.SetActive(false);

            anim.SetTrigger("shoveText");
            // The loop ends once the combined bars pass stop2 or 1, so the last step can overshoot
            // stop2 by up to one step.
            while(bar.value + addedBar.value <= stop2 && bar.value + addedBar.value <= 1) {
                addedBar.value += modSpeed;

                labelCounter = Mathf.Lerp(oldValue, newValue, Mathf.InverseLerp(stop1, stop2, bar.value + addedBar.value));
                label.text = Mathf.RoundToInt(labelCounter).ToString();
                // The plus label shows the amount still to come. For example, old 40, new 70 and a
                // counter of 55 give +15.
                addedLabel.text = string.Format("+{0}", Mathf.RoundToInt(newValue - labelCounter));

                anim.SetLayerWeight(1, bar.value + addedBar.value);

                yield return new WaitForSeconds(timeStep);
            }
        }

        FinalizeEffects();

        if(feedParent != null) {
            anim.SetBool("popped", true);
        } else {
            anim.SetTrigger("interrupt");
        }

        // The flare field holds the last instance created, so it is null if no effects phase has
        // run yet.
        if(flare != null)
            flare.GetComponent<Animator>().SetTrigger("end");
    }

    public virtual void PopBling(float _ifTotal = 0f) {
        addedBling.Emit(30);

        addedLabel.GetComponent<TweenColor>().enabled = true;
        addedLabel.text = string.Format("+{0}", Mathf.RoundToInt(newValue));

        // BarReady needs a TrainingCompleteWindow on this object or on an ancestor.
        if(feedParent != null)
            GetComponentInParent<TrainingCompleteWindow>().BarReady();
    }

    public void AnimationFinished(string _name) {

    }

    public void TimingRelay() {

    }
}

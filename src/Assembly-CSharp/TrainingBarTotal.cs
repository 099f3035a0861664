/*
 * A variant of the training bar used for total skill points. Its Init can keep the bar's current
 * value instead of resetting it, and FillUp then skips the old-value phase and goes straight to
 * the new-value phase. Interrupt and PopBling can show an explicit total, scaled by the
 * maximum_total_skills config value.
 */
using Common.Enums;
using Common.Helpers;
using UnityEngine;
using Obravel.Logger;

public class TrainingBarTotal : TrainingProgressBar_Script {
    bool startOver;

    public void Init(float _old, float _new, float _maxValue, TrainingCompleteWindow.BarFeeder _bf, bool _startOver = true) {
        skillName = "Total Skillpoints";
        oldValue = _old;
        newValue = _new >= _maxValue ? _maxValue : _new;
        feedParent = _bf;
        startOver = _startOver;

        skillHeader.text = string.Format("{0}:", skillName);

        anim = GetComponent<Animator>();

        // For example, old 300, new 450 and max 1000 give stops of 0.3 and 0.45. The new value was
        // already clamped to the maximum above.
        stop1 = oldValue / _maxValue;
        stop2 = newValue / _maxValue;
        modSpeed = speed = timeStep / 2;

        // When startOver is false, the bar value, labelCounter and startValue keep whatever they
        // held before.
        if(startOver) {
            startValue = oldValue;
            bar.value = 0;
            labelCounter = 0f;
        }

        addedLabel.text = string.Format("+{0}", 0);
    }

    public override void FillUp() {
        if(startOver)
            StartCoroutine(MoveToOld());
        else
            StartCoroutine(MoveToNew());
    }

    public override void Interrupt(float ifTotal = 0) {
        // With a feeder, a call passes only before FinalizeEffects raises heat to 6.01. Without a
        // feeder, it always passes.
        if(heat.GetEmissionRate() < 6 || feedParent == null) {
            StopAllCoroutines();
            gameObject.SetActive(true);

            bar.value = stop1;
            if(ifTotal > 0f) {
                // For example, ifTotal 200 with a config maximum of 1000 fills the added bar to
                // 0.2.
                addedBar.value = ifTotal / ConfigHelper.Get(ConfigTypes.maximum_total_skills);

            } else {
                addedBar.value = stop2 - bar.value;

            }
            thumb.alpha = 1;
            anim.SetTrigger("interrupt");
            addedLabel.GetComponent<TweenColor>().enabled = true;

            label.text = newValue.ToString();

            FinalizeEffects();
            PopBling(ifTotal);
        }
    }

    public override void PopBling(float _ifTotal = 0f) {
        Log.i("[TrainingBarTotal] Popping total version. If total: {0}", _ifTotal);
        // Unlike the base version, nothing happens for zero or negative totals, and BarReady is
        // never called.
        if(_ifTotal > 0) {
            addedBling.Emit(30);

            addedLabel.GetComponent<TweenColor>().enabled = true;
            addedLabel.text = string.Format("+{0}", Mathf.RoundToInt(_ifTotal));
        }
    }
}

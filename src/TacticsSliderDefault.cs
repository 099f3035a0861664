/*
 * Shows the raw 0..1 thumb value in the label through a format template, e.g. 0.5 as "0.5", before
 * the base update runs.
 */
using UnityEngine;

using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TacticsSliderDefault : TacticsSlider
{
    //data
    public GameObject tutorialTweenScale;
    // data
    public string valueTemplate = "{0}";

    // logic
    protected override void OnValueChanged()
    {
        valueLabel.text = string.Format(valueTemplate, ValueNorm);
        base.OnValueChanged();
    }
}

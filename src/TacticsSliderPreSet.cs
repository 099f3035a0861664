/*
 * Turns the slider into a one-of-many choice. Each change sets every tactic's value to 0, then the
 * base update stores 1 for the selected tactic, and the label shows its name cut before "
 * Defense".
 */
using System;
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TacticsSliderPreSet : TacticsSlider
{
    // constants
	private const float EPS = 0.05f;
    public int defaultValueIndex;
    public GameObject tweenTutorialScale;

    // data
    public override byte DataValue
    {
        get { return 1; }
    }
    protected override float DeltaValue
    {
        get { return 1f / (TacticsList.Count - 1); }
    }

	// logic
    protected override void SetSlider()
    {
        // Starts at the middle of the ids, rounding up (4 → 2, 5 → 3), unless an earlier id
        // already has a nonzero stored value.
        ValueIndex = (byte)((AllTacticIds.Length / 2f) + 0.5f);
        for (byte i = 0; i < AllTacticIds.Length; i++)
        {
            if (TacticValues.ContainsKey(AllTacticIds[i]) && (byte)TacticValues[AllTacticIds[i]] != 0)
            {
                ValueIndex = (byte)(i);
                break;
            }
        }
    }
    protected override void OnValueChanged()
    {
        if (TacticsList.Count > ValueIndex)
        {
            ResetTacticValues();
            valueLabel.text = TacticsList[ValueIndex].Value.Name.Split(new string[] { " Defense" }, StringSplitOptions.None)[0];
            base.OnValueChanged();
        }
    }

    private void ResetTacticValues()
    {
        for (byte i = 0; i < AllTacticIds.Length; i++)
        {
            TacticValues[AllTacticIds[i]] = (byte)0;
        }
    }
}

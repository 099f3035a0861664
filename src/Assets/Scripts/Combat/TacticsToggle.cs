/*
 * A toggle for one tactic slot. Init binds a tactic, or on null clears the title and disables the
 * object's UIToggle. A click flips the value and runs the onClick delegates, but only while this
 * component is enabled.
 */
using System;
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;

public class TacticsToggle : UIToggle
{
    public UISprite selectedTacticsSprite;
    public UILabel tacticsTitle;
    public TacticGRSI data;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (this.enabled)
        {
            value = !value;

            if (EventDelegate.IsValid(this.onClick))
            {
                EventDelegate.Execute(this.onClick);
            }
        }
    }

    public void Init(TacticGRSI tacticsData)
    {
        if (tacticsData == null)
        {
            tacticsTitle.text = String.Empty;
            gameObject.GetComponent<UIToggle>().enabled = false;
            data = null;
        }
        else
        {
            data = tacticsData;
            tacticsTitle.text = tacticsData.Name;
        }
    }
}

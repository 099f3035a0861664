/*
 * Shows a fighter's talents on a fixed row of buttons, locks the slots the fighter's level has not
 * reached, and lets the player switch talents on or off up to maxTalents at a time. Init waits for
 * the fighter's additional data when it is not loaded yet, then counts the unlocked slots and
 * fills the buttons. OnEnable repeats that setup if it has still not happened. The buttons call
 * back into IfOpenSlots, OccupySlot and ShowMyToolTip. TalentSteps holds the six level thresholds,
 * read from config, that unlock the slots one by one.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

/// <summary>
/// Values 1 to 4 each have two names, so UNCOMMON equals Common and so on; casting a talent's
/// TypeId to this enum picks its rarity.
/// </summary>
public enum TalentRarity
{
    Common = 1,
    Rare,
    Epic,
    Legendary,
    UNCOMMON = 1,
    RARE = 2,
    EPIC = 3,
    LEGENDARY = 4
};

public class Talents : MMAScreen
{
    public Talent_Button[] btns;
    public List<TalentDTO> fighterTalents;

    private FighterInfo myFighter;
    private int maxTalents = 2;
    private int talentsActive;
    private int talentsUnlocked;
    private bool isLocked = true;

    public UILabel toolTitle;
    public UILabel toolRarity;
    public UILabel toolDesc;
    public UILabel activatedLabel;

    public bool debugUnlock;

    public void Init(FighterInfo fighterInfo)
    {
        myFighter = fighterInfo;

        if (fighterInfo.fighterAdditionalDTO == null)
        {
            // Setup runs only when the load succeeds; on failure an error popup is shown and the
            // buttons are not filled.
            Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(fighterInfo, () =>
                {
                    CalculateUnlockedTalents(myFighter.Level);
                    SetupButtons(fighterInfo);
                },
                (errorCode) =>
                {
                    OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
                });
        }
        else
        {
            CalculateUnlockedTalents(myFighter.Level);
            SetupButtons(fighterInfo);
            isLocked = false;
        }
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.talents, false, Color.red);

        base.RefreshScreen();
    }

    private void OnEnable()
    {
        // Covers the case where the screen was enabled before the asynchronous load finished and
        // the data has arrived since then.
        if (isLocked)
        {
            if (myFighter != null && myFighter.fighterAdditionalDTO != null)
            {
                CalculateUnlockedTalents(myFighter.Level);
                SetupButtons(myFighter);
            }
        }
    }

    /// <summary>
    /// Counts the thresholds in levelSteps that the level reaches, stopping at the first one it
    /// misses; if the first three steps were 5, 10 and 15, level 12 would give 2 unlocked slots.
    /// </summary>
    void CalculateUnlockedTalents(int _level)
    {
        talentsUnlocked = 0;
        if (_level >= TalentSteps.levelSteps[0])
        {
            talentsUnlocked = 1;

            if (_level >= TalentSteps.levelSteps[1])
            {
                talentsUnlocked = 2;

                if (_level >= TalentSteps.levelSteps[2])
                {
                    talentsUnlocked = 3;

                    if (_level >= TalentSteps.levelSteps[3])
                    {
                        talentsUnlocked = 4;

                        if (_level >= TalentSteps.levelSteps[4])
                        {
                            talentsUnlocked = 5;

                            if (_level >= TalentSteps.levelSteps[5])
                            {
                                talentsUnlocked = 6;
                            }
                        }
                    }
                }
            }
        }
    }

    public bool IfOpenSlots()
    {
        // True while fewer than maxTalents are active, so with the default of 2 a third activation
        // is refused and the counter label shakes.
        if (talentsActive <= maxTalents - 1)
        {
            return true;
        }
        else
        {
            activatedLabel.GetComponent<Animator>().SetTrigger("shake");
            return false;
        }
    }

    /// <summary>
    /// The local active count changes before the server request is sent and is not adjusted by the
    /// request's outcome; both callbacks only write to the log.
    /// </summary>
    public void OccupySlot(bool plus, byte talentId)
    {
        if (plus)
        {
            talentsActive += 1;
        }
        else
        {
            talentsActive -= 1;
        }

        CustomNetwork.Operations.ChangeTalentOp.SendRequest(
            (response) =>
            {
                Log.i($"[{GetType().Name}] ChangeComplete.");
            },
            new ChangeTalentRequest(myFighter.ID, talentId, plus),
            (code) =>
            {
                Log.e($"[{GetType().Name}] ChangeFailed {(CustomErrorCode) code}.");
            });

        // The label shows the active count against maxTalents, for example 1 of 2.
        activatedLabel.text = string.Format(ScriptLocalization.Game_Talent.activated, talentsActive, maxTalents);
    }

    public void SetupButtons(FighterInfo fighterInfo)
    {
        fighterTalents = fighterInfo.Talents;

        // Sorts the fighter's own Talents list in place by slot, so button i shows the talent in
        // the i-th lowest slot.
        fighterTalents.Sort(delegate(TalentDTO x, TalentDTO y)
        {
            return x.TalentSlot.CompareTo(y.TalentSlot);
        });

        bool _locked = false;

        talentsActive = 0;

        // Button i is locked once i reaches the unlocked count; buttons past the end of the talent
        // list get an empty, locked setup with type 1.
        for (int i = 0; i < btns.Length; i++)
        {
            if (i < talentsUnlocked)
            {
                _locked = false;
            }
            else
            {
                _locked = true;
            }

            if (i < fighterTalents.Count)
            {
                // The id is narrowed to byte before the lookup, which matches the byte id handed
                // to the button.
                var talent = Storage.GetGrid<TalentGSI>().Get((short) (byte) fighterTalents[i].TalentId);
                btns[i].Setup(fighterInfo, fighterTalents[i].TalentSlot, ((byte) fighterTalents[i].TalentId),
                    talent.Name, talent.Description, fighterTalents[i].TalentId, fighterTalents[i].Active, _locked,
                    talent.TypeId, this);
                if (fighterTalents[i].Active)
                {
                    talentsActive++;
                }
            }
            else
            {
                btns[i].Setup(fighterInfo, 0, 0, string.Empty, string.Empty, 0, false, true, 1, this);
            }
        }
        activatedLabel.text = string.Format(ScriptLocalization.Game_Talent.activated, talentsActive, maxTalents);
        isLocked = false;
    }

    public void ShowMyToolTip(byte talentId, int slot)
    {
        if (myFighter.IsRecruited)
        {
            var talent = Storage.GetGrid<TalentGSI>().Get((short) talentId);

            // Slots at or beyond the unlocked count show the level needed instead; because slot
            // indexes levelSteps, it has to be below that list's six entries.
            if (slot < talentsUnlocked)
            {
                toolTitle.text = talent.Name;
                toolDesc.text = talent.Description;

                string rarity = string.Empty;
                Color32 color = Color.black;
                switch ((TalentRarity) talent.TypeId)
                {
                    case TalentRarity.Common:
                    // Type 5 has no named member and shares the Common rarity text and colour.
                    case (TalentRarity) 5:
                        rarity = ScriptLocalization.Game_Common.unCommon;
                        color = GetTalentColor.Common();
                        break;

                    case TalentRarity.Rare:
                        rarity = ScriptLocalization.Game_Common.rare;
                        color = GetTalentColor.Rare();
                        break;

                    case TalentRarity.Epic:
                        rarity = ScriptLocalization.Game_Common.epic;
                        color = GetTalentColor.Epic();
                        break;

                    case TalentRarity.Legendary:
                        rarity = ScriptLocalization.Game_Common.legendary;
                        color = GetTalentColor.Legendary();
                        break;

                    default:
                        break;
                }
                toolRarity.text = rarity;
                toolRarity.color = color;
            }
            else
            {
                toolTitle.text = ScriptLocalization.Game_Talent.locked;
                toolDesc.text = string.Format(ScriptLocalization.Game_Talent.lockedDescription, TalentSteps.levelSteps[slot]);
                toolRarity.text = ScriptLocalization.Game_Fight.unknown;
                toolRarity.color = GetTalentColor.Common();
            }
        }
        else
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.talents_needRecruit);
        }
    }

    public void ToggleDebugUnlock()
    {
        debugUnlock = !debugUnlock;
    }
}

/// <summary>
/// Plain holder for a talent's display data; the constructor takes activated before locked.
/// </summary>
public class TempTalent
{
    private string talentName;
    private string description;
    private int iconID;
    private bool locked;
    private bool activated;
    private TalentRarity myRarity;

    public TempTalent(string _n, string _d, int _i, bool _a, bool _l, TalentRarity _t)
    {
        talentName = _n;
        description = _d;
        iconID = _i;
        activated = _a;
        locked = _l;
        myRarity = _t;
    }

    public string GetName()
    {
        return talentName;
    }

    public string GetDescription()
    {
        return description;
    }

    public int GetID()
    {
        return iconID;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public bool IsActivated()
    {
        return activated;
    }

    public TalentRarity GetRarity()
    {
        return myRarity;
    }
}

public static class TalentSteps
{
    /// <summary>
    /// Built once, when TalentSteps is first used: each entry converts a configured skill-point
    /// value into a fighter level, in slot order.
    /// </summary>
    public static List<int> levelSteps = new List<int>
    {
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_1).Value),
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_2).Value),
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_3).Value),
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_4).Value),
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_5).Value),
        (int)FighterSkillHelper.GetFighterLevel((int)Storage.GetGrid<ConfigGSI>().Get(Common.Enums.ConfigTypes.skillpoints_level_slot_6).Value)
    };

    /// <summary>
    /// Returns the index of the first step equal to the given level, or -1 when no slot unlocks
    /// exactly at that level.
    /// </summary>
    public static int TalentSlotUnlockedByLevel(int level)
    {
        int ret = -1;
        for (int i = 0; i < levelSteps.Count; i++)
        {
            if (levelSteps[i] == level)
            {
                ret = i;
                break;
            }
        }
        return ret;
    }
}

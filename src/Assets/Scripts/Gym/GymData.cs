/*
 * Holds plain gym data types: an empty GymData class, TacticOutcome, which turns a default value
 * plus per-sender modifiers into a fill fraction, and Trainer, a property bag whose training
 * duration is fixed.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Models;
using Common.Models.StorageModels;
using Common;
using Common.Models.StorageModels.GridStorageItems;
using Common.Enums;
using Obravel.Common;

public class GymData
{ }

public class TacticOutcome
{
    public byte id;
    public string name;
    public sbyte lowest;
    public sbyte highest;
    public sbyte defaultValue;
    /// <summary>
    /// Created on the first Modify call; keyed by sender so each sender contributes only its latest
    /// value.
    /// </summary>
    public Dictionary<byte, sbyte> modifiers;

    public TacticOutcome(TacticOutcomeID _i, string _n, sbyte _l, sbyte _h)
    {
        id = (byte)_i;
        name = _n;
        lowest = _l;
        highest = _h;
    }

    /// <summary>
    /// A second call from the same sender replaces the earlier value and does not add to it.
    /// </summary>
    public void Modify(byte sender, sbyte value)
    {
        if (modifiers == null)
        {
            modifiers = new Dictionary<byte, sbyte>();
        }
        if (modifiers.ContainsKey(sender))
        {
            modifiers[sender] = value;
        }
        else
        {
            modifiers.Add(sender, value);
        }
    }

    /// <summary>
    /// Sums the default and all modifiers as a float, so sbyte sums cannot wrap, then maps onto the
    /// lowest to highest range clamped to 0..1. Example: lowest -10, highest 10, default 0,
    /// modifiers 5 and 3 give 8, which maps to 0.9.
    /// </summary>
    public float GetFillValue()
    {
        float _value = defaultValue;
        if (modifiers != null && modifiers.Count != 0)
        {
            foreach (var modifier in modifiers)
            {
                _value += modifier.Value;
            }
        }
        return Mathf.InverseLerp(lowest, highest, _value);
    }
}

public class Trainer
{
    public int ID { get; set; }
    public string Name { get; set; }
    public int Age { get; set; }
    public int AcquisitionPriceGold { get; set; }
    public int AcquisitionPriceToken { get; set; }
    public int TrainingFee { get; set; }
    public int Popularity { get; set; }
    public string Biography { get; set; }
    public float Efficiency { get; set; }
    public int Tier { get; set; }
    /// <summary>
    /// Fixed at 90 for every trainer; nothing on the instance affects it.
    /// </summary>
    public int TrainingDuration
    {
        get
        {
            return 90;
        }
    }
    public string Nationalty { get; set; }
    public string Discipline { get; set; }
    public Dictionary<AllSkillsEnum, int> FighterSkills { get; private set; }
    public List<TrainingTypeGRSI> TrainingTypes { get; private set; }
}

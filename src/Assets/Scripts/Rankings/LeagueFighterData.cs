/*
 * Plain field-only record for a league fighter, with no logic.
 */
using Common.Enums;
using System;
using UnityEngine;


public class LeagueFighterData
{
    public long id;
    public string country;
    public string name;
    public Leagues league;
    public System.DateTime nextMatch;
}

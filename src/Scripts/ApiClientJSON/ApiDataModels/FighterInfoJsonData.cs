/*
 * Plain serializable data holders for one fighter's record: FighterInfoJsonData bundles the basic
 * profile with lists of per-move-group success counts, skill points per skill id and a byte value
 * per stored tactic id. They hold only public fields and no logic.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class FighterStatisticsMoveEntryJson
{
    public byte MoveGroupID;
    public int Successes;
    public int TotalAttempts;
}

[System.Serializable]
public class FighterSkillsEntryJson
{
    public byte SkillId;
    public int SkillPoints;
}

[System.Serializable]
public class FighterTacticsEntryJson
{
    public byte StorageTacticId;
    public byte Value;
}

[System.Serializable]
public class FighterInfoJsonData
{
    public FighterSimpleDataJson FighterInfo;
    public List<FighterStatisticsMoveEntryJson> FighterStatistics;
    public List<FighterSkillsEntryJson> FighterSkills;
    public List<FighterTacticsEntryJson> FighterTactics;
}

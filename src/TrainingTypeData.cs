/*
 * Describes one training type with its ID, name, duration, trained skills and per-skill change
 * values.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Enums;

public class TrainingTypeData
{
    public byte ID { get; set; }

    public string Type { get; set; }

    public int Duration { get; set; }

    public AllSkillsEnum[] trainedSkills;

    private List<SkillChangeData> _skillChanges = new List<SkillChangeData>();
    public List<SkillChangeData> SkillChanges
    {
        get { return _skillChanges; }
        set { _skillChanges = value; }
    }

    public TrainingTypeData(byte ID, string type, int duration)
    {
        this.ID = ID;
        this.Type = type;
        this.Duration = duration;
    }

    public int GetSkillChangeValue(AllSkillsEnum skill)
    {
        // Returns the first change listed for the skill, or 0 when none matches or the list is
        // empty.
        foreach (SkillChangeData data in SkillChanges)
        {
            if (data.Skill == skill)
                return data.ChangeValue;
        }

        return 0;
    }

    public AllSkillsEnum[] GetTrainedSkills()
    {
        // A null trainedSkills array yields an empty array, so callers can iterate without a null
        // check.
        if(trainedSkills != null)
            return trainedSkills;
        else
            return new AllSkillsEnum[] {};
    }

}

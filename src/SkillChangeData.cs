/*
 * Pairs an ID and skill with an integer change amount; TrainingTypeData looks up ChangeValue by
 * skill.
 */
using UnityEngine;
using Common.Enums;

public class SkillChangeData
{
    public SkillChangeData(int ID, AllSkillsEnum skill, int change)
    {
        this.ID = ID;
        this.Skill = skill;
        this.ChangeValue = change;
    }

    public int ID { get; set; }
    public AllSkillsEnum Skill { get; set; }
    public int ChangeValue { get; set; }
}

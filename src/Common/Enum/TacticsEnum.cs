using System;

namespace Common.Enums
{
    /// <summary>
    /// Enum for tactic disiplaynes types
    /// </summary>
    public enum TacticDisciplinesEnum
    {
        PreferredStyle = 1
        , Attacks = 2
        , Positioning = 3
        , ConstraintDisciplines = 4
    }

    /// <summary>
    /// Tactic groups which are used for structure data
    /// </summary>
    public enum TacticGroupsEnum
    {
        Approach = 1
        , Transition = 2
        , Free = 3
        , Distance = 4
        , Technique = 5
    }

}

using System;

namespace Common.Enums
{
    /// <summary>
    /// Enum for conditions signs
    /// 
    /// <i>Attention! For correct work of conditions checker, please, do not change ids values of conditions signs, but you can add new ones!</i>
    /// </summary>
    public enum ConditionSigns
    {
        Equals = 1,
        GrateThen,
        LowerThen,
        LowerThenPercent,
        GrateThenPercent,
        NotEquals
    }
}

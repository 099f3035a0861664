namespace Common.Enums
{
    /// <summary>
    /// Deifnes the talent types
    /// </summary>
    public enum TalentType
    {
        common = 1,
        common_passive = 5,
        rare = 2,
        epic = 3,
        legendary = 4
    }
}

namespace Common.Enums
{
    /// <summary>
    /// Defines the gender.
    /// </summary>
    public enum GenderType
    {
        Mixed = 0,
        Male = 1,
        Female = 2
    }
}

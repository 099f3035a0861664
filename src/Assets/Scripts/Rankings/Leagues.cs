namespace Common.Enums
{
    /// <summary>
    /// League a fighter competes in (the promotion popup shows the name lower-cased, '_' as space)
    /// </summary>
    public enum Leagues
    {
        AMATEUR,
        PROFESSIONAL
    }
}

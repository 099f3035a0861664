namespace Common.Enums
{
    /// <summary>
    /// Tournament bracket type.
    /// </summary>
    public enum TournamentBracketType
    {
        UpperBracket = 0,
        LowerBracket = 1
    }

    /// <summary>
    /// Tournament state.
    /// </summary>
    public enum TournamentState
    {
        Recruiting = 0,
        Standby = 1,
        Ongoing = 2,
        Finished = 3
    }
}

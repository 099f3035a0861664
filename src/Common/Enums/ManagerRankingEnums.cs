namespace Common.Enums
{
    /// <summary>
    /// Represents the type of highscore.
    /// </summary>
    public enum HighscoreType : byte
    {
        /// <summary>
        /// Top fighters highscore.
        /// </summary>
        TopFighters = 0,
        /// <summary>
        /// Top gyms highscore.
        /// </summary>
        TopGyms = 1,
        /// <summary>
        /// Top managers highscore
        /// </summary>
        TopManagers = 2,
    }

    /// <summary>
    /// Represents the statistic type.
    /// </summary>
    public enum StatisticType : byte
    {
        Professional = 0,
        Amateurish
    }
}

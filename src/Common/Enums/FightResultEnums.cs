namespace Common.Enums
{
    /// <summary>
    /// Difficulty of a fight against the opponent.
    /// </summary>
    public enum FightDifficultyType
    {
        Friendly = 1,
        Equal = 2,
        Challenging = 3,
        VeryStrong = 4,
        Impossible = 5
    }

    /// <summary>
    /// Fight result types used in statistics.
    /// </summary>
    public enum FightResultStatisticTypesEnum
    {
        Submission = 1,
        KO = 2,
        TKO = 3,
        Points = 4,
        Draw = 5,
        Win = 6,
        Lose = 7
    }

    /// <summary>
    /// Fight result types.
    /// </summary>
    public enum FightResultTypesEnum
    {
        Submission = 1,
        KO = 2,
        TKO = 3,
        Points = 4,
        Draw = 5,
        Disqualification = 6,
        Forfiet = 7,
        NoContest = 8
    }
}

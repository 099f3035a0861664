/*
 * Shared id constants: fight result types, move and skill types, and the countable item ids of
 * three currencies.
 */
namespace Common.Enums
{
    // Values of FighterResultStatisticDTO.ResultType.
    public static class FighterResultTypeIds
    {
        public const byte Submission = 1;
        public const byte KO_Win = 2;
        public const byte TKO_Win = 3;
        public const byte Judges_Decision_Win = 4;
        public const byte Draw = 5;
        public const byte Win = 6;
        public const byte Lose = 7;
    }

    /// <summary>
    /// Move types and skill types use the same values, 1 and 2.
    /// </summary>
    public enum FighterMoveTypes : byte
    {
        Striking = 1,
        Grappling = 2
    }

    public enum FighterSkillTypes : byte
    {
        Striking = 1,
        Grappling = 2
    }

    // Countable item ids of the currencies.
    public static class ItemIds
    {
        public const short Gold = 1000;
        public const short Tokens = 1001;
        public const short Popularity = 1002;
    }
}

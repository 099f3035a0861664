namespace Common.Operations.DataTransferObjects
{
    // Values of FighterResultStatisticDTO.ResultType, in the order of Common.Enums.FightResultStatisticTypesEnum.
    public static class ResultTypes
    {
        public const byte WinBySubmition = 1;
        public const byte WinByKo = 2;
        public const byte WinByTkoReferee = 3;
        public const byte WinByPoints = 4;
        public const byte Draw = 5;
        public const byte Win = 6;
        public const byte Lose = 7;
    }

    // Values of FighterResultStatisticDTO.Type.
    public static class TypeStatistic
    {
        public const byte LastPosition = 1;
    }
}

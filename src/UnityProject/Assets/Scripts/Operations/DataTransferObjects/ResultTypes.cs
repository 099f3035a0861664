/*
 * Holds result and statistic kinds as byte constants, so byte fields can be compared with them and
 * they can serve as switch labels. The result values come from FightResultStatisticTypesEnum,
 * while LastPosition is a plain 1.
 */
using Common.Enums;

namespace Common.Operations.DataTransferObjects
{
    // Values of FighterResultStatisticDTO.ResultType.
    public static class ResultTypes
    {
        public const byte WinBySubmition = (byte)FightResultStatisticTypesEnum.Submission;
        public const byte WinByKo = (byte)FightResultStatisticTypesEnum.KO;
        public const byte WinByTkoReferee = (byte)FightResultStatisticTypesEnum.TKO;
        public const byte WinByPoints = (byte)FightResultStatisticTypesEnum.Points;
        public const byte Draw = (byte)FightResultStatisticTypesEnum.Draw;
        public const byte Win = (byte)FightResultStatisticTypesEnum.Win;
        public const byte Lose = (byte)FightResultStatisticTypesEnum.Lose;
    }

    // Values of FighterResultStatisticDTO.Type.
    public static class TypeStatistic
    {
        public const byte LastPosition = 1;
    }
}

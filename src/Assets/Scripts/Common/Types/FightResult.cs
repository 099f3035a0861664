/*
 * Fight outcome by corner, with fixed values; FightHistoryElement casts a fight's stored number to
 * it.
 */
namespace Common.Types
{
    public enum FightResult : byte
    {
        RedWinner = 0,
        BlueWinner = 1,
        Tie = 2
    }
}

/*
 * A fighter is available only when it is neither resting nor training.
 */
using Assets.Scripts.User;

public static class FighterInfoExt
{
    public static bool IsAvailable(this FighterInfo fighterInfo) { return !fighterInfo.IsResting && !fighterInfo.IsTraining; }
}

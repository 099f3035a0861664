/// <summary>
/// States of a gym vs gym fight screen
/// </summary>
public enum GymVsGymState
{
    NONE,
    USER_CHOOSING,
    USER_CHOSEN,
    OPPONENT_CHOOSING,
    OPPONENT_CHOSEN,
    FIGHT,
    ROUND_WON,
    ROUND_LOSS,
    RESULT
}

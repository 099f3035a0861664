/// <summary>
/// Reason a round is over.
/// </summary>
public enum RoundOverType
{
    TIME_UP = 0,
    TKO = 1,
    SUBMISSION = 2,
    KO = 3
}

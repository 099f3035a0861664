/// <summary>
/// Outcome of a fight move.
/// </summary>
public enum Outcome
{
    miss = 1,
    crit = 2,
    block = 3,
    success = 4
}

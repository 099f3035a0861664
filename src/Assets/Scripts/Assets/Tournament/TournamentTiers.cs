/// <summary>
/// Tournament tiers from the final down to the first round.
/// </summary>
public enum TournamentTiers
{
    FINAL = 0,
    SEMI = 1,
    QUARTER = 2,
    R8 = 3,
    R16 = 4,
    R32 = 5,
    R64 = 6,
    R128 = 7
}

/// <summary>
/// State of a fighter in a tournament.
/// </summary>
public enum FighterTournamentStatus
{
    NONE,
    COMPETING,
    ELIMINATED,
    WINNER
}

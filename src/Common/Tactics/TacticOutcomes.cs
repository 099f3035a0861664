/// <summary>
/// Tactic outcome ids numbered one to five; zero names no outcome.
/// </summary>
public enum TacticOutcomeID
{
      INITIATIVE = 1
    , DAMAGE = 2
    , ABSORPTION = 3
    , ENERGY_REGENERATION = 4
    , GROUND_AVOIDANCE = 5
}

/// <summary>
/// Audio snapshot of the game's situation
/// </summary>
public enum AudioSituation
{
    INTROWITHMUSIC,
    MAINGYM,
    MENUS,
    FIGHT,
    FIGHTMENUS
}

/// <summary>
/// Identification of one shot fight sound
/// </summary>
public enum FightOneShots
{
    BLOCK,
    CRITICAL,
    DISAPPOINTMENT,
    ENJOY,
    ESCAPE,
    GRUNT,
    LOST,
    ROUND,
    STRIKE,
    SUBMISSION,
    SUBTICK,
    TAKEDOWN,
    WIN
}

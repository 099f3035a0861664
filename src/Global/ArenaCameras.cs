/// <summary>
/// Names the arena camera modes, with NONE as the zero value.
/// </summary>
public enum ArenaCameras
{
    NONE,
    INTROPLAYER,
    INTROOPPONENT,
    START,
    STANDARD,
    GROUND,
    TOP,
    WINPLAYER,
    WINOPPONENT,
    TRAVEL,
    GVSG,
    GROUP,
    TOURNAMENT
}

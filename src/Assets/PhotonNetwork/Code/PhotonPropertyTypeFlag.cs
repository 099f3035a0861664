/// <summary>
/// Used with custom room properties to point out, which properties should go into lobby-listings.
/// </summary>
/// \ingroup publicApi
[System.FlagsAttribute]
public enum PropertyTypeFlag : byte
{
    /// <summary>No room property will go into the lobby properties. Private rooms might still have properties set.</summary>
    /// <remarks>
    /// Interest group 0 is handled internally.
    /// It represents "no group" but we should not send any group filter in our operations. Never use 0 in your apps.
    /// </remarks>
    None = 0,

    /// <summary> Game properties have a group number of 1 and should appear in lobby-listings (and matchmaking filters).</summary>
    Game = 1,

    /// <summary>Actor properties have a group number of 2 and can be filtered in matchmaking by attributes.</summary>
    Actor = 2,

    /// <summary> Actors and Game properties are in the default interest group 1.
    /// They will appear in lobby-listings (and matchmaking filters).</summary>
    GameAndActor = Game | Actor
}

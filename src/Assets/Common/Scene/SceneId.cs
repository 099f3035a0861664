/// <summary>Used in request/load scenes.</summary>
public enum SceneId
{
	/// <summary>Initial id.</summary>
	Init = 1,
	
	/// <summary>Home id.</summary>
	Home = 2,

	/// <summary>Battle id.</summary>
	Battle = 3,

    /// <summary>Player id.</summary>
    Player = 4,

    /// <summary>Matching id.</summary>
    Matching = 5
}

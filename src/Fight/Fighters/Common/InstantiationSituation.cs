/// <summary>
/// Where a fighter model is created (decides the template and its setup)
/// </summary>
public enum InstantiationSituation
{
	UI,
	GYM,
	ARENA
}

/// <summary>
/// The arena scenes a fight can be played in; the names are the scene names.
/// </summary>
public enum FightEnviromentScene
{
	Arena1
}

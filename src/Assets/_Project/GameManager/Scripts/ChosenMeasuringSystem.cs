/// <summary>
/// Unit system choice held by GameManager, Metrical by default.
/// </summary>
public enum ChosenMeasuringSystem
{
    Metrical,
    Imperial
}

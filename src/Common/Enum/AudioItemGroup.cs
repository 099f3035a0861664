/// <summary>
/// Sound group of a gym item's loop
/// </summary>
public enum AudioItemGroup
{
    NONE,
    STRENGTH,
    CARDIO,
    MARTIAL
}

namespace Common.Enums
{
    /// <summary>
    /// Defines the gym vs gym match types.
    /// </summary>
    public enum GymVsGymMatchTypes
    {
        Friend = 1,
        Random = 2,
        Ranfed = 3
    }
}

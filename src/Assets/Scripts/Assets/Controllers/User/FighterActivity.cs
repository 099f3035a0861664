namespace Assets.Scripts.User
{
    /// <summary>
    /// Raised when a fighter activity is interrupted.
    /// </summary>
    public delegate void ActivityInterruptedEventHandler();

    /// <summary>
    /// Current activity of a fighter.
    /// </summary>
    public enum FighterActivity
    {
        FREE = 0,
        NONE = FREE,
        RESTING = 1,
        TRAINING = 2,
        PREPARING = 3
    }
}

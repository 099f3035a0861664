namespace AnimationOrTween
{
    /// <summary>
    /// Playback direction.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    /// <summary>
    /// When to disable the target after playback.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    /// <summary>
    /// How to treat a disabled target before playback.
    /// </summary>
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2
    }
}

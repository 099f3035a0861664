/// <summary>
/// Identification of one shot animation by name    
/// </summary>
public enum UIOneShots
{
    POPULARITY,
    GOLD,
    TRAINING,
    NOTIFICATION,
    GENERAL,
    WARNING,
    SWIPE,
    COMPLETING,
    COMMIT,
    NONE,
    TRANS
}

/// <summary>
/// Prompt actions from gui side
/// </summary>
public enum promptActions
{
    /// <summary>
    /// When doesnt want to anything
    /// </summary>
    NOTHING,
    /// <summary>
    /// Close the popup window
    /// </summary>
    CLOSE,
    /// <summary>
    /// Perform a buying operation
    /// </summary>
    PURCHASE
}

namespace Common.Enums
{
    /// <summary>
    /// Represents the update role.
    /// </summary>
    public enum RewardUpdateState
    {
        /// <summary>
        /// Update.
        /// </summary>
        Update = 0,
        /// <summary>
        /// Reset.
        /// </summary>
        Reset = 1,
        /// <summary>
        /// Upgrade.
        /// </summary>
        Upgrade = 2
    }
}

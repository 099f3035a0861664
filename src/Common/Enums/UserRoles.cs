namespace Common.Enums
{
    /// <summary>
    /// Represents user authorization level.
    /// </summary>
    public enum UserAuthorizationLevel
    {
        /// <summary>
        /// Normal account, default.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Moderator account.
        /// </summary>
        Moderator = 1,
        /// <summary>
        /// Admin account.
        /// </summary>
        Admin = 2,
        /// <summary>
        /// Developer account.
        /// </summary>
        Developer = 3
    }
}

namespace Common.Enums
{
    /// <summary>
    /// Defines the user type which is used to check whether he as real one or fake
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// The account is user account
        /// </summary>
        Real=0,
        /// <summary>
        /// The account is fke one
        /// </summary>
        Fake=1
    }
}

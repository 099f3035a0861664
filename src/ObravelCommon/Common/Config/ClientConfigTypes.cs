namespace Common.Enums
{
    /// <summary>
    /// Represents the client configuration keys.
    /// </summary>
    public enum ClientConfigTypes
    {
        android_update_url = 1,
        ios_update_url = 2
    }
}

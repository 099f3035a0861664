namespace Assets.Scripts.Tools.ServerStatus
{
    /// <summary>
    /// Availability of the server.
    /// </summary>
    public enum ServerStatus
    {
        Online = 0,
        Maintenance = 1,
        Offline = 2
    }

    /// <summary>
    /// Status of the client version.
    /// </summary>
    public enum VersionStatus
    {
        OK = 0,
        NotifyUpdate = 1,
        ForceUpdate = 2,
        Unspecified = 3
    }
}

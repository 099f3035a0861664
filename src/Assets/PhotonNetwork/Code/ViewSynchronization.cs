/// <summary>
/// Options for synchronization of PhotonView.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>Off is the default state for a PhotonView. Do not change it for performance gains.</summary>
    Off = 0,

    /// <summary>Updates only get sent if the observed data changes. Use only for rare updates.</summary>
    ReliableDeltaCompressed = 1,

    /// <summary>Regular updates, no matter if the serialized data is changed or not.</summary>
    Unreliable = 2,

    /// <summary>Updates don't get sent more often than JustUpdate ("frequency"). Then, if serialized data changed, it gets sent rapidly (again).</summary>
    UnreliableOnChange = 3,
}

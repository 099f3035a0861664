/// <summary>Defines how the ownership of PhotonViews works. By default, a PhotonView has a fixed owner.
/// Also review ownershipTransfer settings.</summary>
public enum OwnershipOption
{
    /// <summary>The PhotonView's owner is fixed</summary>
    Fixed = 0,

    /// <summary>The PhotonView's owner can be transferred to another client. Then that client is owner.</summary>
    Takeover = 1,

    /// <summary>Ownership can be requested. This only makes sense if a requested change can be denied effectively. If a non-fixed PhotonView detects a mine \ref PhotonNetwork.masterClient "'MasterClient'", it will always agree to a "give away" request.</summary>
    Request = 2
}

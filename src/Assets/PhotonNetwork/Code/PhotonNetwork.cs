/// <summary>
/// Reference to receivers available to send a broadcasting event by ID.
/// </summary>
public enum ReceiverGroup : byte
{
    /// <summary>Event is sent to all other players in a room (excluding this client).</summary>
    Others,
    
    /// <summary>Event is sent to all players, including the local client.</summary>
    All,
    
    /// <summary>Event is sent only to the master client. PhotonNetwork.masterClient.</summary>
    MasterClient
}

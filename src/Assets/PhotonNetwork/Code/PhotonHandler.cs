/// <summary>
/// Lists three server kinds, implicitly numbered 0 for MasterServer through 2 for NameServer.
/// </summary>
public enum ServerConnection
{
    MasterServer, GameServer, NameServer
}

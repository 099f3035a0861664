/*
 * Holds the client version, platform and optional branch as the fields of a server info request.
 */
namespace Assets.Scripts.Tools.ServerStatus
{
  public class ClientServerInfoRequestDTO
  {
    public byte MajorVersion { get; set; }

    public byte MinorVersion { get; set; }

    public byte PatchVersion { get; set; }

    public int BuildNumber { get; set; }

    public LogData.PlatformType Platform { get; set; }

    public LogData.Branch? Branch { get; set; }
  }
}

/*
 * Holds a server info response: branch, status, host, estimated time, version status and server
 * list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Pathfinding.Serialization.JsonFx;

namespace Assets.Scripts.Tools.ServerStatus
{
  [DataContract]
  public class ClientServerInfoResponseDTO
  {
    /// <summary>
    /// Each property carries both DataContract and JsonFx names, so both serializers map it to the
    /// same lowercase JSON key.
    /// </summary>
    [DataMember(Name = "branch"), JsonName("branch")]
    public LogData.Branch Branch { get; set; }

    [DataMember(Name = "status"), JsonName("status")]
    public ServerStatus Status { get; set; }

    [DataMember(Name = "host"), JsonName("host")]
    public string Host { get; set; }

    [DataMember(Name = "estimateTime"), JsonName("estimateTime")]
    public System.DateTime EstimateTime { get; set; }
    
    [DataMember(Name = "versionStatus"), JsonName("versionStatus")]
    public VersionStatus VersionStatus { get; set; }

    [DataMember(Name = "servers"), JsonName("servers")]
    public List<string> Servers { get; set; }
  }
}

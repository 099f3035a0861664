/*
 * Request carrying one required int Version, sent under the DataMemberCodes.ServerVersion code
 * rather than a code named after Version.
 */
using System;

using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
  public class SyncStorageRequest : BaseRequest
  {
    public SyncStorageRequest()
    {

    }

    public SyncStorageRequest(int version)
    {
      Version = version;
    }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ServerVersion)]
    public int Version { get; set; }

  }
}

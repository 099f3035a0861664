/*
 * Response carrying a required int version plus two optional parts: Updated, a map from long keys
 * to objects, and Deleted, a list of long keys.
 */
using System;
using System.Collections.Generic;

using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
  public class SyncStorageResponse : BaseResponse
  {
    public SyncStorageResponse()
    {

    }

    /// <summary>
    /// The dictionary and list are stored by reference, not copied, so later changes the caller
    /// makes to them show in this response. Either may be null, since both are marked optional.
    /// </summary>
    public SyncStorageResponse(Dictionary<long, object> updated, int version, List<long> deleted)
    {
      Updated = updated;
      Version = version;
      Deleted = deleted;
    }

    [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.Deleted)]
    public List<long> Deleted { get; private set; }

    [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.Updated)]
    public Dictionary<long, object> Updated { get; private set; }

    [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ServerVersion)]
    public int Version { get; private set; }
  }
}

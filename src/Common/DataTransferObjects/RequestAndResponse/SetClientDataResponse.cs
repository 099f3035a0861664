/*
 * Response returning a single int hash. It is sent under the same DataMemberCodes.Hash code that
 * SetClientDataRequest uses for its Hash, and its private setter lets only this class change it.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
  public class SetClientDataResponse : BaseResponse
  {
    public SetClientDataResponse()
    {

    }

    public SetClientDataResponse(int clientDataHash)
      : base()
    {
      ClientDataHash = clientDataHash;
    }

    [DataMember(Code = (byte)DataMemberCodes.Hash, IsOptional = false)]
    public int ClientDataHash { get; private set; }
  }
}

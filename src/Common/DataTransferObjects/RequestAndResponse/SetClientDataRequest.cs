/*
 * Request carrying a block of client bytes together with an int hash, both required. The
 * constructor stores the caller's array reference without copying it, so later edits to that array
 * show in the request.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class SetClientDataRequest : BaseRequest
    {
        public SetClientDataRequest()
        {
          
        }
      public SetClientDataRequest(byte[] clientData, int hash)
        : base()
      {
        ClientData = clientData;
        Hash = hash;
      }

      [DataMember(Code = (byte)DataMemberCodes.ClientData, IsOptional = false)]

      public byte[] ClientData { get; set; }
      [DataMember(Code = (byte)DataMemberCodes.Hash, IsOptional = false)]
      public int Hash { get; set; }
    }
}

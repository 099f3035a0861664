/*
 * Request carrying one required string of client authentication parameters, taken unchanged from
 * the constructor argument. Its public setter also allows changing it after construction.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class SyncAccountRequest : BaseRequest
    {
        public SyncAccountRequest()
        {
          
        }

      public SyncAccountRequest(string authParams)
      {
        ClientAuthenticationParams = authParams;
      }

      [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ClientAuthenticationParams)]
      public string ClientAuthenticationParams { get; set; }
    }
}

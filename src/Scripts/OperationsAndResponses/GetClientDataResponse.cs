/*
 * Response holding one optional byte array, ClientData, which only the constructors can set.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetClientDataResponse : BaseResponse
    {
        public GetClientDataResponse()
        {
        }

        public GetClientDataResponse(byte[] clientData)
        {
            // A null argument becomes an empty array, so ClientData is never null after this
            // constructor; the parameterless constructor leaves it null.
            ClientData = clientData ?? new byte[] { };
        }

        [DataMember(Code = 175, IsOptional = true)]
        public byte[] ClientData { get; private set; }
    }
}

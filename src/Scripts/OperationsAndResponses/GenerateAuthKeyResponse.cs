/*
 * Response holding one required string, AuthKey, tagged with code 196 and set through the
 * constructor or its public setter.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GenerateAuthKeyResponse : BaseResponse
    {
        public GenerateAuthKeyResponse()
        {
        }

        public GenerateAuthKeyResponse(string authKey)
        {
            AuthKey = authKey;
        }

        [DataMember(Code = 196, IsOptional = false)]
        public string AuthKey { get; set; }
    }
}

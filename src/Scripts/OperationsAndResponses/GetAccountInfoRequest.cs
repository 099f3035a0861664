/*
 * Request carrying one required string, ClientAuthenticationParams, under code 216. It is assigned
 * by the constructor or the public setter, and the parameterless constructor leaves it null.
 */
using System;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetAccountInfoRequest : BaseRequest
    {
        public GetAccountInfoRequest()
        {
        }

        public GetAccountInfoRequest(String authParams)
        {
            ClientAuthenticationParams = authParams;
        }

        [DataMember(Code = 216, IsOptional = false)]
        public string ClientAuthenticationParams { get; set; }
    }
}

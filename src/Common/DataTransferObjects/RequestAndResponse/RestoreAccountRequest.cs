/*
 * Request carrying a single required AuthKey string.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class RestoreAccountRequest : BaseRequest
    {
        public RestoreAccountRequest()
        {
          
        }

        public RestoreAccountRequest(string authKey)
        {
          AuthKey = authKey;
        }

        /// <summary>
        /// A literal code is used here instead of a DataMemberCodes entry, so changes to that enum
        /// never move this member.
        /// </summary>
        [DataMember(IsOptional = false, Code = 196)]
        public string AuthKey { get; set; }

    }
}

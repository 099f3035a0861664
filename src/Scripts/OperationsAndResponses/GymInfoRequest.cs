/*
 * Request naming whose gym to fetch by a long UserId under required code 225, the same code
 * GetAccountInfoResponse uses for its UserId.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GymInfoRequest : BaseRequest
    {
        public GymInfoRequest()
        {
        }

        public GymInfoRequest(long userId)
        {
            UserId = userId;
        }

        [DataMember(Code = 225, IsOptional = false)]
        public long UserId { get; private set; }
    }
}

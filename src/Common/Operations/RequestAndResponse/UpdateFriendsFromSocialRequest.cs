/*
 * A request that sends a list of social network ids together with the kind of login they belong
 * to, stored as the enum's byte value. Both fields are required.
 */
using Common.Types;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UpdateFriendsFromSocialRequest : BaseRequest
    {
        public UpdateFriendsFromSocialRequest()
        {
        }

        public UpdateFriendsFromSocialRequest(LoginInfoKind kind, string[] socialIds)
        {
            Kind = (byte)kind;
            SocialIds = socialIds;
        }

        [DataMember(Code = 199, IsOptional = false)]
        public byte Kind { get; private set; }

        [DataMember(Code = 192, IsOptional = false)]
        public string[] SocialIds { get; private set; }
    }
}

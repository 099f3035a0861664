/*
 * Invites a user to a clan, with UserId under code 1 and ClanId under code 4. Both are required
 * and both are set by the only constructor.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanInvitationRequest : BaseRequest
    {
        public ClanInvitationRequest(long userId, long clanId) : base()
        {
            UserId = userId;
            ClanId = clanId;
        }

        [DataMember(Code = (byte)1, IsOptional = false)]
        public long UserId { get; set; }

        [DataMember(Code = (byte)4, IsOptional = false)]
        public long ClanId { get; set; }
    }
}

/*
 * Asks for the restriction list of a clan. The clan is identified by a required ClanId under code
 * 4, the code ClanInvitationRequest uses for its ClanId.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberRestrictionListRequest : BaseRequest
    {
        public ClanMemberRestrictionListRequest(long clanId)
            : base()
        {
            ClanId = clanId;
        }

        [DataMember(Code = (byte)4, IsOptional = false)]
        public long ClanId { get; set; }
    }
}

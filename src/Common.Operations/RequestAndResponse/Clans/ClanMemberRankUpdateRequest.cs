/*
 * Changes a clan member's rank. UserId names the member, and State holds a
 * ClanMemberRankUpdateState value converted to a byte.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberRankUpdateRequest : BaseRequest
    {
        public ClanMemberRankUpdateRequest(long userId, ClanMemberRankUpdateState state) : base()
        {
            UserId = userId;
            // The cast to byte makes the enum travel as a single byte under code 0.
            State = (byte)state;
        }

        [DataMember(Code = (byte)1, IsOptional = false)]
        public long UserId { get; set; }

        [DataMember(Code = (byte)0, IsOptional = false)]
        public byte State { get; set; }
    }
}

/*
 * Builds a clan request from a user id, a clan id, a ClanRequestState stored as a byte, and
 * optional application text that is null when omitted.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanRequest : BaseRequest
    {
        public ClanRequest(long userId, long clanId, ClanRequestState state, string clanApplication = null)
        {
            UserId = userId;
            ClanId = clanId;
            // Because State is narrowed to a byte, the receiver casts it back to ClanRequestState
            // to read it.
            State = (byte)state;
            ClanApplication = clanApplication;
        }

        [DataMember(Code = 1, IsOptional = false)]
        public long UserId { get; set; }

        [DataMember(Code = 4, IsOptional = false)]
        public long ClanId { get; set; }

        [DataMember(Code = 0, IsOptional = false)]
        public byte State { get; set; }

        [DataMember(Code = 6, IsOptional = true)]
        public string ClanApplication { get; set; }
    }
}

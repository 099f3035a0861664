/*
 * Builds a clan request that names a target member by id and carries a restriction state and an
 * optional reason. The state enum is stored as its byte value for sending.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberRestrictionRequest : BaseRequest
    {
        public ClanMemberRestrictionRequest(long victimId, ClanMemberRestrictionRequestState state, string reason = null)
        {
            VictimId = victimId;
            // The enum is narrowed to a byte, so a receiver must cast State back to
            // ClanMemberRestrictionRequestState to read it.
            State = (byte)state;
            Reason = reason;
        }

        [DataMember(Code = 1, IsOptional = false)]
        public long VictimId { get; set; }

        [DataMember(Code = 0, IsOptional = false)]
        public byte State { get; set; }

        [DataMember(Code = 17, IsOptional = true)]
        public string Reason { get; set; }
    }
}

/*
 * Removes a user from a clan. The user is named by a required UserId under code 1, the same code
 * the other clan member requests use.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanKickRequest : BaseRequest
    {
        public ClanKickRequest(long userId)
            : base()
        {
            UserId = userId;
        }

        [DataMember(Code = (byte)1, IsOptional = false)]
        public long UserId { get; set; }
    }
}

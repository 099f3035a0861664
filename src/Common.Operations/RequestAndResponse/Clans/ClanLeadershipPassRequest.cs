/*
 * Carries the required UserId of the user a leadership pass targets. It uses code 1, as the kick
 * and invitation requests do.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanLeadershipPassRequest : BaseRequest
    {
        public ClanLeadershipPassRequest(long userId)
            : base()
        {
            UserId = userId;
        }

        [DataMember(Code = (byte)1, IsOptional = false)]
        public long UserId { get; set; }
    }
}

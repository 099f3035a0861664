/*
 * Empty reply to a clan kick, with no fields beyond BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanKickResponse : BaseResponse
    {
        public ClanKickResponse()
            : base()
        {
        }
    }
}

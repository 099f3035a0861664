/*
 * Empty reply to clan creation; it adds no fields to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanCreationResponse : BaseResponse
    {
        public ClanCreationResponse()
            : base()
        {
        }
    }
}

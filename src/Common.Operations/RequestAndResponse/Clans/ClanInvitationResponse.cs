/*
 * Empty reply to a clan invitation. It declares no fields, though it imports the clan DTO
 * namespace.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.DataTransferObjects.Clan;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanInvitationResponse : BaseResponse
    {
        public ClanInvitationResponse()
            : base()
        {
        }
    }
}

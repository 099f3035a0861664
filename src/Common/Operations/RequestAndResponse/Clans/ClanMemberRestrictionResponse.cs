/*
 * Reply to a clan member restriction request. It adds no fields to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanMemberRestrictionResponse : BaseResponse
    {
    }
}

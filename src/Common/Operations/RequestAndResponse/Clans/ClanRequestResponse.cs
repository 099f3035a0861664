/*
 * Reply to a clan request. It adds no fields to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanRequestResponse : BaseResponse  {   }
}

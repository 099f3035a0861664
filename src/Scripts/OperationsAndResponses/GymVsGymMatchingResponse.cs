/*
 * Response adding no members of its own to BaseResponse.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse
{
    public class GymVsGymMatchingResponse : BaseResponse
    {
        public GymVsGymMatchingResponse()
        {
        }
    }
}

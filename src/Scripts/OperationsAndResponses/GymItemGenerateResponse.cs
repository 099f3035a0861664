/*
 * Response with no members of its own beyond what BaseResponse provides.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;

namespace Common.Operations.RequestAndResponse
{
    public class GymItemGenerateResponse : BaseResponse
    {
        public GymItemGenerateResponse()
        {
        }
    }
}

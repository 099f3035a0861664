/*
 * Empty reply to a gym change; it declares no fields beyond BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChangeGymResponse : BaseResponse
    {
        public ChangeGymResponse() : base()
        {

        }
    }
}

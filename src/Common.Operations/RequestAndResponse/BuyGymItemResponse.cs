/*
 * Empty reply to a gym item purchase; it adds nothing to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyGymItemResponse : BaseResponse
    {
        public BuyGymItemResponse() : base()
        {

        }
    }
}

/*
 * Empty reply to a gym purchase, adding no fields to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyGymResponse : BaseResponse
    {
        public BuyGymResponse() : base()
        {

        }
    }
}

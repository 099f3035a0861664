/*
 * Empty reply to a bank item purchase; it adds no fields to BaseResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyBankItemResponse : BaseResponse
    {
        public BuyBankItemResponse() : base()
        {

        }
    }
}

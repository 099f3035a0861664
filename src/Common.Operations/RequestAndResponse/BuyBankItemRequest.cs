/*
 * Asks to buy one bank item, identified by a required byte StorageBankItemId under code 154.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyBankItemRequest : BaseRequest
    {
        public BuyBankItemRequest() : base()
        {

        }

        /// <summary>
        /// Takes a byte, so ids range from 0 to 255.
        /// </summary>
        public BuyBankItemRequest(byte storageBankItemId) : base()
        {
            StorageBankItemId = storageBankItemId;
        }

        [DataMember(Code = (byte)154, IsOptional = false)]
        public byte StorageBankItemId { get; set; }
    }
}

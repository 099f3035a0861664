/*
 * Asks to buy one gym item, identified by a required short StorageGymItemId sent under code 68.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyGymItemRequest : BaseRequest
    {
        public BuyGymItemRequest() : base()
        {

        }

        /// <summary>
        /// A short id covers -32768 to 32767.
        /// </summary>
        public BuyGymItemRequest(short storageGymItemId) : base()
        {
            StorageGymItemId = storageGymItemId;
        }

        [DataMember(Code = (byte)68, IsOptional = false)]
        public short StorageGymItemId { get; set; }
    }
}

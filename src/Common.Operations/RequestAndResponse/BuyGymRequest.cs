/*
 * Asks to buy a gym of the given type. StorageGymTypeId uses code 85, the same code
 * ChangeGymRequest uses for its field.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class BuyGymRequest : BaseRequest
    {
        public BuyGymRequest() : base()
        {

        }

        public BuyGymRequest(byte storageGymTypeId) : base()
        {
            StorageGymTypeId = storageGymTypeId;
        }

        [DataMember(Code = (byte)85, IsOptional = false)]
        public byte StorageGymTypeId { get; set; }
    }
}

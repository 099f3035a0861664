/*
 * Asks to switch to a gym type. Its required StorageGymTypeId shares both code 85 and the byte
 * type with BuyGymRequest.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChangeGymRequest : BaseRequest
    {
        public ChangeGymRequest() : base()
        {

        }

        public ChangeGymRequest(byte storageGymTypeId) : base()
        {
            StorageGymTypeId = storageGymTypeId;
        }

        [DataMember(Code = (byte)85, IsOptional = false)]
        public byte StorageGymTypeId { get; set; }
    }
}

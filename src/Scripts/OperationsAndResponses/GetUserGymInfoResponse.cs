/*
 * Reports the user's gym type as a nullable byte under optional code 85; when the constructor
 * receives null, StorageGymTypeId stays null.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetUserGymInfoResponse : BaseResponse
    {
        public GetUserGymInfoResponse()
        {
        }

        public GetUserGymInfoResponse(byte? storageGymTypeId)
        {
            if (storageGymTypeId.HasValue)
                StorageGymTypeId = storageGymTypeId.Value;
        }

        [DataMember(Code = 85, IsOptional = true)]
        public byte? StorageGymTypeId { get; private set; }
    }
}

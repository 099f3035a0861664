/*
 * Request to hire a gym trainer by a short StorageTrainerId, sent under code 85, the code several
 * responses use for a byte gym type.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class HireGymTrainerRequest : BaseRequest
    {
        public HireGymTrainerRequest()
        {
        }

        public HireGymTrainerRequest(short storageTrainerId)
        {
            StorageTrainerId = storageTrainerId;
        }

        [DataMember(Code = 85, IsOptional = false)]
        public short StorageTrainerId { get; set; }
    }
}

/*
 * Records a gym trainer by storage trainer id and an int Created value, both set only by the
 * constructor; the trainer id is flagged optional.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class GymTrainerDTO : BaseDTO
    {
        public GymTrainerDTO()
        {
        }

        public GymTrainerDTO(short storageTrainerId, int created)
        {
            StorageTrainerId = storageTrainerId;
            Created = created;
        }

        [DataMember(Code = 35)]
        public int Created { get; private set; }

        [DataMember(Code = 36, IsOptional = true)]
        public short StorageTrainerId { get; private set; }
    }
}

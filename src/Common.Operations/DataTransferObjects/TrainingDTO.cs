/*
 * Carries one training record for a fighter: fighter, gym item, trainer and training identifiers
 * plus a Created integer, each tagged with a DataMember code and all marked required. The value
 * comparison looks at the four identifiers and ignores Created.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class TrainingDTO : BaseDTO
    {
        public TrainingDTO() : base()
        {

        }

        public TrainingDTO(long fighterId, byte storageTrainingId, long gymItemId, short storageTrainerId, int created)
            : base()
        {
            FighterId = fighterId;
            StorageTrainingId = storageTrainingId;
            GymItemId = gymItemId;
            StorageTrainerId = storageTrainerId;
            Created = created;
        }

        [DataMember(Code = (byte)35, IsOptional = false)]
        public int Created { get; set; }

        [DataMember(Code = (byte)167, IsOptional = false)]
        public long FighterId { get; set; }

        [DataMember(Code = (byte)154, IsOptional = false)]
        public long GymItemId { get; set; }

        [DataMember(Code = (byte)36, IsOptional = false)]
        public short StorageTrainerId { get; set; }

        [DataMember(Code = (byte)75, IsOptional = false)]
        public byte StorageTrainingId { get; set; }

        /// <summary>
        /// Returns false for null. Otherwise two records match when FighterId, StorageTrainingId,
        /// StorageTrainerId and GymItemId are all equal, so records that differ only in Created
        /// count as equal.
        /// </summary>
        public bool Equals(TrainingDTO other)
        {
            if (other == null)
            {
                return false;
            }

            return FighterId == other.FighterId && StorageTrainingId == other.StorageTrainingId && StorageTrainerId == other.StorageTrainerId && GymItemId == other.GymItemId;
        }
    }
}

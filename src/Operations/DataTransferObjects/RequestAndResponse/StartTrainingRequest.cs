/*
 * Request carrying a fighter id and a training id, both required, plus a gym item id and a trainer
 * id that are marked optional.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class StartTrainingRequest : BaseRequest
    {
        public StartTrainingRequest()
        {
        }
        /// <summary>
        /// The parameter order differs from the declaration order: fighter, training, gym item,
        /// then trainer.
        /// </summary>
        public StartTrainingRequest(long fighterId, byte storageTrainingId, long gymItemId, short storageTrainerId)
        {
            FighterId = fighterId;
            StorageTrainingId = storageTrainingId;
            GymItemId = gymItemId;
            StorageTrainerId = storageTrainerId;
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.FighterId)]
        public long FighterId { get; set; }

        /// <summary>
        /// Although marked optional, this long and the short StorageTrainerId are non-nullable, so
        /// each always holds a value, which is 0 when never set.
        /// </summary>
        [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.GymItemId)]
        public long GymItemId { get; set; }

        [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.StorageTrainerId)]
        public short StorageTrainerId { get; set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.StorageTrainingId)]
        public byte StorageTrainingId { get; set; }
    }
}

/*
 * Snapshot of one gym: its gym type plus lists of fighters, items, trainers, trainings and resting
 * fighters. The constructor flattens each DTO sequence into byte-keyed dictionaries with
 * ToDictionaryList.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GymInfoResponse : BaseResponse
    {
        public GymInfoResponse()
        {
        }

        public GymInfoResponse(
            byte storageGymTypeId,
            IEnumerable<FighterSimpleDTO> fighters,
            IEnumerable<GymItemDTO> items,
            IEnumerable<GymTrainerDTO> gymTrainers,
            IEnumerable<TrainingDTO> trainings,
            IEnumerable<RestingFighterDTO> restingFighters,
            IEnumerable<UserQuestDTO> quests
            )
        {
            StorageGymTypeId = storageGymTypeId;
            // The lists are converted in argument order. Their codes (140, 80, 189, 37, 22)
            // include those used for the fighter, item and trainer lists in
            // GetCampaignFightersResponse, GetGymItemsResponse and GymTrainersResponse.
            Fighters = fighters.ToDictionaryList();
            GymItems = items.ToDictionaryList();
            GymTrainers = gymTrainers.ToDictionaryList();
            Trainings = trainings.ToDictionaryList();
            RestingFighters = restingFighters.ToDictionaryList();

        }

        /// <summary>
        /// StorageGymTypeId is optional but is a non-nullable byte, so it reads 0 when never set,
        /// unlike GetUserGymInfoResponse, where it can be null.
        /// </summary>
        [DataMember(Code = 85, IsOptional = true)]
        public byte StorageGymTypeId { get; private set; }

        [DataMember(Code = 140, IsOptional = false)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }

        [DataMember(Code = 80, IsOptional = false)]
        public List<Dictionary<byte, object>> GymItems { get; private set; }

        [DataMember(Code = 189, IsOptional = false)]
        public List<Dictionary<byte, object>> GymTrainers { get; private set; }

        [DataMember(Code = 37, IsOptional = false)]
        public List<Dictionary<byte, object>> Trainings { get; private set; }

        [DataMember(Code = 22, IsOptional = false)]
        public List<Dictionary<byte, object>> RestingFighters { get; private set; }
    }
}

/*
 * Response that bundles several kinds of player state into one message: fighters, gym items,
 * trainers, trainings, resting fighters, quests and daily rewards. The constructor flattens each
 * DTO sequence into a list of byte-keyed dictionaries and the single daily-reward DTO into one
 * dictionary, so every member holds only lists and dictionaries. The default constructor leaves
 * all seven members null.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Types;

using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class LoginBatchResponse : BaseResponse
    {
        public LoginBatchResponse()
        {
        }

        /// <summary>
        /// Each argument is converted directly. Nothing here replaces a null argument with an empty
        /// list, unlike the reward handling in StartGymVsGymFightResponse.
        /// </summary>
        public LoginBatchResponse(IEnumerable<FighterSimpleDTO> fighters, IEnumerable<GymItemDTO> items, IEnumerable<GymTrainerDTO> gymTrainers, IEnumerable<TrainingDTO> trainings, IEnumerable<RestingFighterDTO> restingFighters,
            IEnumerable<UserQuestDTO> quests, UserDailyRewardDTO dailyRewards)
        {
            Fighters = fighters.ToDictionaryList();
            GymItems = items.ToDictionaryList();
            GymTrainers = gymTrainers.ToDictionaryList();
            Trainings = trainings.ToDictionaryList();
            RestingFighters = restingFighters.ToDictionaryList();
            UserQuests = quests.ToDictionaryList();
            DailyRewards = dailyRewards.ToDictionary();
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Fighters)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }

        /// <summary>
        /// Unlike its neighbours, this member uses a literal code rather than a DataMemberCodes
        /// entry, so it does not follow changes to that enum.
        /// </summary>
        [DataMember(IsOptional = false, Code = 80)]
        public List<Dictionary<byte, object>> GymItems { get; private set; }
        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.GymTrainers)]

        public List<Dictionary<byte, object>> GymTrainers { get; private set; }
        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.Trainings)]
        public List<Dictionary<byte, object>> Trainings { get; private set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.RestingFighters)]
        public List<Dictionary<byte, object>> RestingFighters { get; private set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.UserQuests)]
        public List<Dictionary<byte, object>> UserQuests { get; private set; }

        /// <summary>
        /// This is the one member holding a single dictionary rather than a list, because only one
        /// daily-reward DTO is passed in.
        /// </summary>
        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.DailyRewards)]
        public Dictionary<byte, object> DailyRewards { get; private set; }
    }
}

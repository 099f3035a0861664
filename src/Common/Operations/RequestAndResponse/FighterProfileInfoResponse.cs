/*
 * Returns a fighter's profile. It holds a user id, manager and gym names, nationality, skill
 * points, open and weight ranking and rating, and all-time high ranking. It also holds the fighter
 * info as one byte-keyed dictionary and the records as a list of them. The constructor copies the
 * scalars and converts the two DTO parts, and every field is marked required.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterProfileInfoResponse : BaseResponse
    {
        public FighterProfileInfoResponse()
        {

        }

        /// <summary>
        /// Six int parameters sit side by side (skillPoints, openRanking, openRating,
        /// weightRanking, weightRating, allTimeHighRanking), so positional callers must match this
        /// order; a swap still compiles.
        /// </summary>
        public FighterProfileInfoResponse(long userId, string managerName, string gymName, short nationalityId, int skillPoints, int openRanking, int openRating, int weightRanking, int weightRating, int allTimeHighRanking, FighterInfoDTO fighterInfo, IEnumerable<FighterStatisticsSimpleDTO> records)
        {
	        UserId = userId;
            ManagerName = managerName;
            GymName = gymName;
            NationalityId = nationalityId;
            SkillPoints = skillPoints;
            OpenRating = openRating;
            OpenRanking = openRanking;
            WeightRating = weightRating;
            WeightRanking = weightRanking;
            AllTimeHighRanking = allTimeHighRanking;
            FighterInfo = fighterInfo.ToDictionary();
            Records = records.ToDictionaryList();
        }
		[DataMember(Code = 225, IsOptional = false)]
		public long UserId { get; private set; }

		[DataMember(Code = 69, IsOptional = false)]
        public string ManagerName { get; private set; }

        [DataMember(Code = 83, IsOptional = false)]
        public string GymName { get; private set; }

        [DataMember(Code = 134, IsOptional = false)]
        public short NationalityId { get; private set; }

        [DataMember(Code = 136, IsOptional = false)]
        public int SkillPoints { get; private set; }

        [DataMember(Code = 172, IsOptional = false)]
        public int OpenRanking { get; private set; }

        [DataMember(Code = 59, IsOptional = false)]
        public int OpenRating { get; private set; }

        /// <summary>
        /// Codes are distinct within this class; code 39 is also used by FightResponse for its
        /// double RankDifference.
        /// </summary>
        [DataMember(Code = 39, IsOptional = false)]
        public int WeightRanking { get; private set; }

        [DataMember(Code = 146, IsOptional = false)]
        public int WeightRating { get; private set; }

        [DataMember(Code = 178, IsOptional = false)]
        public int AllTimeHighRanking { get; private set; }

        /// <summary>
        /// Unlike the other properties here, FighterInfo has a public setter.
        /// </summary>
        [DataMember(Code = 139, IsOptional = false)]
        public Dictionary<byte, object> FighterInfo { get; set; }

        [DataMember(Code = 137, IsOptional = false)]
        public List<Dictionary<byte, object>> Records {get; private set; }
    }
}

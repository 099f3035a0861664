/*
 * Holds a user's daily reward state: the current day, the next reward time, and two lists. The
 * constructor converts both lists from DTO sequences into lists of byte-keyed dictionaries through
 * ToDictionaryList.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class UserDailyRewardDTO : BaseDTO
    {
        public UserDailyRewardDTO() : base()
        {

        }

        /// <summary>
        /// Both lists have private setters, so this constructor is the only place in the class that
        /// fills them. The parameterless constructor leaves both lists null.
        /// </summary>
        public UserDailyRewardDTO(byte day, int nextRewardTime, IEnumerable<CountableItemDTO> reward, IEnumerable<RewardDayDTO> rewardList)
            : base()
        {
            Day = day;
            NextRewardTime = nextRewardTime;
            CountableItems = reward.ToDictionaryList();
            RewardList = rewardList.ToDictionaryList();
        }

        [DataMember(Code = (byte)14, IsOptional = false)]
        public byte Day { get; set; }

        [DataMember(Code = (byte)15, IsOptional = false)]
        public int NextRewardTime { get; set; }

        [DataMember(Code = (byte)179, IsOptional = false)]
        public List<Dictionary<byte, object>> CountableItems { get; private set; }

        [DataMember(Code = (byte)12, IsOptional = false)]
        public List<Dictionary<byte, object>> RewardList { get; private set; }
    }
}

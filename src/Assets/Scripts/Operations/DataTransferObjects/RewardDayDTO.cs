/*
 * Carries one reward day's number and its items, converted to byte-keyed dictionaries, as data
 * members under codes 14 and 12.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;

namespace Common.Operations.DataTransferObjects
{
    public class RewardDayDTO : BaseDTO
    {
        public RewardDayDTO()
        {
        }

        public RewardDayDTO(byte day, IEnumerable<CountableItemDTO> items)
        {
            Day = day;
            // The parameterless constructor leaves RewardList null; this is the only place the
            // class sets it.
            RewardList = items.ToDictionaryList();
        }

        [DataMember(Code = 14)]
        public byte Day { get; set; }

        [DataMember(Code = 12)]
        public List<Dictionary<byte,object>> RewardList { get; private set; }
    }
}

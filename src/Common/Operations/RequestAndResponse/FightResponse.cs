/*
 * Returns a fight result: the fight as a byte-keyed dictionary, an optional reward list of
 * countable items, and a rank difference that defaults to 0. FightResponseExt reads the fight and
 * the items back as DTOs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightResponse : BaseResponse, IFightResponse, ICountableItemsResponse
    {
        public FightResponse()
        {
        }

        public FightResponse(FightDTO fight, IEnumerable<CountableItemDTO> reward, double rankDiff = 0)
        {
            Fight = fight.ToDictionary();
            // With a null reward, CountableItems stays null, which the optional field allows.
            if (reward != null)
            {
                CountableItems = reward.ToDictionaryList();
            }
            RankDifference = rankDiff;
        }

        [DataMember(Code = 179, IsOptional = true)]
        public List<Dictionary<byte, object>> CountableItems { get; private set; }

        [DataMember(Code = 40, IsOptional = false)]
        public Dictionary<byte, object> Fight { get; private set; }

        [DataMember(Code = 39, IsOptional = false)]
        public double RankDifference { get; private set; }
    }
}

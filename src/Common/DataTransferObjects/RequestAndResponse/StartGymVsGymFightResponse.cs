/*
 * Response carrying a required FightResult and an optional list of rewards, with each reward
 * flattened into a byte-keyed dictionary. StartGymVsGymFightResponseExt turns that list back into
 * CountableItemDTO objects.
 */
using System.Collections.Generic;
using Common.Types;

using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public class StartGymVsGymFightResponse : BaseResponse
    {
        public StartGymVsGymFightResponse()
        {
        }

        public StartGymVsGymFightResponse(FightResult fightResult, IEnumerable<CountableItemDTO> reward)
          : base()
        {
            FightResult = fightResult;
            // A null reward becomes an empty list, so CountableItems is never null after this
            // constructor. Only the default constructor leaves it null.
            CountableItems = reward == null ? new List<Dictionary<byte,object>>() : 
            reward.ToDictionaryList<CountableItemDTO>();
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.FightResult)]
        public FightResult FightResult { get; private set; }

        [DataMember(IsOptional = true, Code = (byte)DataMemberCodes.CountableItems)]
        public List< Dictionary<byte, object>> CountableItems { get; private set; }
    }
}

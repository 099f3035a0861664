/*
 * Returns a fight result and any reward. The FightDTO is converted to a byte-keyed dictionary and
 * the reward items to a list of such dictionaries, and the class implements both
 * ICountableItemsResponse and IFightResponse.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using Common.Operations.RequestAndResponse.Interfaces;
using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public class CampaignFightResponse : BaseResponse, ICountableItemsResponse, IFightResponse
    {
        public CampaignFightResponse() : base() { }

        public CampaignFightResponse(FightDTO fight, IEnumerable<CountableItemDTO> reward) : base()
        {
            Fight = fight.ToDictionary();
			// A null reward leaves CountableItems null, which its optional flag allows. Fight is
			// converted on every call.
			if (reward != null)
				CountableItems = reward.ToDictionaryList();
        }

        [DataMember(Code = (byte)179, IsOptional = true)]
        public List<Dictionary<byte, object>> CountableItems { get; private set; }

        [DataMember(Code = (byte)40, IsOptional = false)]
        public Dictionary<byte, object> Fight { get; private set; }
	}
}

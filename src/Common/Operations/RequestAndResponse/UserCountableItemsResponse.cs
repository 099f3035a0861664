/*
 * A response listing countable items, each CountableItemDTO turned into a byte-keyed dictionary
 * under a required field. It also implements ICountableItemsResponse.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UserCountableItemsResponse : BaseResponse, ICountableItemsResponse
    {
        public UserCountableItemsResponse()
        {
        }

        public UserCountableItemsResponse(IEnumerable<CountableItemDTO> countableItems)
        {
            CountableItems = countableItems.ToDictionaryList();
        }

        [DataMember(Code = (byte)DataMemberCodes.CountableItems, IsOptional = false)]
        public List<Dictionary<byte, object>> CountableItems { get; private set; }
    }
}

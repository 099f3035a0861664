/*
 * Carries gym items as byte-keyed dictionaries under code 80, the same code GymInfoResponse uses
 * for its GymItems. The constructor flattens GymItemDTO values and GetGymItems rebuilds them.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetGymItemsResponse : BaseResponse
    {
        public GetGymItemsResponse()
        {
        }

        public GetGymItemsResponse(IEnumerable<GymItemDTO> items)
        {
            GymItems = items.ToDictionaryList();
        }

        [DataMember(Code = 80, IsOptional = false)]
        public List<Dictionary<byte,object> > GymItems { get; private set; }
    }

    public static class GetGymItemsResponseExt
    {
        /// <summary>
        /// Takes the response as a plain argument rather than through extension syntax.
        /// </summary>
        public static IEnumerable<GymItemDTO> GetGymItems(GetGymItemsResponse response)
        {
            return response.GymItems.ToDTOEnumerable<GymItemDTO>();

        }
    }
}

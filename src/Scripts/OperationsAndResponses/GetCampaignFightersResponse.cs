/*
 * Carries campaign fighters as byte-keyed dictionaries under code 140. The constructor flattens
 * CampaignFighterSimpleDTO values with ToDictionaryList, and GetFighters rebuilds them with
 * ToDTOEnumerable.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetCampaignFightersResponse : BaseResponse
    {
        public GetCampaignFightersResponse()
        {
        }

        public GetCampaignFightersResponse(IEnumerable<CampaignFighterSimpleDTO> fighters)
        {
            Fighters = fighters.ToDictionaryList();
        }

        /// <summary>
        /// Code 140 is also used by the fighter lists in GymInfoResponse and
        /// GetGymVsGymOpponentResponse, and by the byte count in GetAccountInfoResponse.
        /// </summary>
        [DataMember(Code = 140, IsOptional = false)]
        public List<Dictionary<byte, object>> Fighters { get; set; }
    }
    public static class GetCampaignFightersResponseExt
    {
        public static IEnumerable<CampaignFighterSimpleDTO> GetFighters(this GetCampaignFightersResponse response)
        {
            return response.Fighters.ToDTOEnumerable<CampaignFighterSimpleDTO>();
        }
    }
}

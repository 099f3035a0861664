/*
 * Response describing an account: user id, gym type, gym name, fighter count and countable items.
 * The constructor flattens the CountableItemDTO sequence into byte-keyed dictionaries, and
 * GetCountableItems turns them back into DTOs through ToDTOEnumerable.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetAccountInfoResponse : BaseResponse
    {
        public GetAccountInfoResponse() { }

        public GetAccountInfoResponse(
            long userId,
            byte storageGymTypeId,
            string gymName,
            byte fighters,
            IEnumerable<CountableItemDTO> countableItems)
        {
            UserId = userId;
            StorageGymTypeId = storageGymTypeId;
            GymName = gymName;
            // Fighters is a byte, so the count it holds ranges from 0 to 255.
            Fighters = fighters;
            CountableItems = countableItems.ToDictionaryList();
        }

        [DataMember(Code = 225, IsOptional = false)]
        public long UserId { get; private set; }

        /// <summary>
        /// Code 85 is shared with StorageGymTypeId in GymInfoResponse and GetUserGymInfoResponse,
        /// and with GymType in GetGymVsGymOpponentResponse.
        /// </summary>
        [DataMember(Code = 85, IsOptional = false)]
        public byte StorageGymTypeId { get; private set; }   
        
        /// <summary>
        /// Unlike UserId and StorageGymTypeId, this member and the two below have public setters,
        /// so they can be replaced after construction.
        /// </summary>
        [DataMember(Code = 179, IsOptional = false)]
        public List<Dictionary<byte, object>> CountableItems { get; set; }

        [DataMember(Code = 83, IsOptional = false)]
        public string GymName { get; set; }

        [DataMember(Code = 140, IsOptional = false)]
        public byte Fighters { get; set; }
    }

    public static class GetAccountInfoResponseExt
    {
        public static IEnumerable<CountableItemDTO> GetCountableItems(this GetAccountInfoResponse response)
        {
            return response.CountableItems.ToDTOEnumerable<CountableItemDTO>();
        }
    }

}

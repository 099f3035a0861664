/*
 * Describes an opposing gym for a gym-versus-gym match: owner user id, manager and gym names, gym
 * type, nationality and its fighters. The constructor flattens the fighters from FighterSimpleDTO
 * into byte-keyed dictionaries and GetFighters restores them, while the scalar fields are assigned
 * as they are.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetGymVsGymOpponentResponse : BaseResponse
    {
        public GetGymVsGymOpponentResponse()
        {
        }

        public GetGymVsGymOpponentResponse(
            long userId,
            IEnumerable<FighterSimpleDTO> fighters,
            string managerName,
            string gymName,
            byte gymTypeId,
            byte nationalityId)
        {
            UserId = userId;
            Fighters = fighters.ToDictionaryList();
            ManagerName = managerName;
            GymName = gymName;
            // The gymTypeId argument lands in GymType, which is sent under code 85, the code other
            // responses use for StorageGymTypeId.
            GymType = gymTypeId;
            NationalityId = nationalityId;
        }

        [DataMember(Code = 140, IsOptional = false)]
        public List<Dictionary<byte, object>> Fighters { get; private set; }

        [DataMember(Code = 225, IsOptional = false)]
        public long UserId { get; private set; }

        [DataMember(Code = 69, IsOptional = false)]
        public string ManagerName { get; private set; }

        [DataMember(Code = 83, IsOptional = false)]
        public string GymName { get; private set; }

        [DataMember(Code = 85, IsOptional = false)]
        public byte GymType { get; private set; }   
        
        /// <summary>
        /// Only NationalityId has a public setter here, so it alone can be changed after
        /// construction; code 134 matches Nationality in GetHighscoresRequest.
        /// </summary>
        [DataMember(Code = 134, IsOptional = false)]
        public byte NationalityId { get; set; }
    }
    public static class GetGymVsGymOpponentResponseExt
    {
        public static IEnumerable<FighterSimpleDTO> GetFighters(this GetGymVsGymOpponentResponse response)
        {
            return response.Fighters.ToDTOEnumerable<FighterSimpleDTO>();

        }
    }
}

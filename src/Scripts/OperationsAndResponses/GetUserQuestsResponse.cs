/*
 * Carries user quests as byte-keyed dictionaries under optional code 151. The constructor flattens
 * them from UserQuestDTO, and the GetHistory extension rebuilds them.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetUserQuestsResponse : BaseResponse
    {
        public GetUserQuestsResponse()
        {
        }

        public GetUserQuestsResponse(IEnumerable<UserQuestDTO> quests)
        {
            UserQuests = quests.ToDictionaryList();
        }

        [DataMember(Code = 151, IsOptional = true)]
        public List<Dictionary<byte, object>> UserQuests { get; private set; }
    }
    public static class GetUserQuestsResponseExt
    {
        /// <summary>
        /// Despite its name, this returns the whole UserQuests list converted with ToDTOEnumerable,
        /// with no filtering.
        /// </summary>
        public static IEnumerable<UserQuestDTO> GetHistory(this GetUserQuestsResponse response)
        {
            return response.UserQuests.ToDTOEnumerable<UserQuestDTO>();
        }
    }
}

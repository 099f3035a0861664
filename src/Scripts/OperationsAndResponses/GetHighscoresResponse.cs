/*
 * Carries highscore entries as byte-keyed dictionaries under code 151. The constructor flattens a
 * List of HighscoreDTO, and GetList rebuilds the entries into DTOs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetHighscoresResponse : BaseResponse
    {
        public GetHighscoresResponse()
        {
        }

        /// <summary>
        /// Accepts a List rather than any sequence, unlike the other list responses here.
        /// </summary>
        public GetHighscoresResponse(List<HighscoreDTO> highscoreDTOs)
        {
            List = highscoreDTOs.ToDictionaryList();
        }

        [DataMember(Code = 151, IsOptional = false)]
        public List<Dictionary<byte, object>> List { get; private set; }
    }
    public static class GetHighscoresResponseExt
    {
        public static IEnumerable<HighscoreDTO> GetList(this GetHighscoresResponse response)
        {
            return response.List.ToDTOEnumerable<HighscoreDTO>();

        }
    }
}

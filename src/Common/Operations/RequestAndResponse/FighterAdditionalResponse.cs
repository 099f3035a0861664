/*
 * Returns additional data for fighters as an array of byte-keyed dictionaries, one per
 * FighterAdditionalDTO, built from a single DTO or from a list. FighterAdditionalResponseExt
 * converts them back.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterAdditionalResponse : BaseResponse
    {
        public FighterAdditionalResponse()
        {
        }

        public FighterAdditionalResponse(FighterAdditionalDTO fighterAdditionalDTO)
        {
            Fighters = new[] {fighterAdditionalDTO.ToDictionary()};
        }

        public FighterAdditionalResponse(IList<FighterAdditionalDTO> fighterAdditionalDTOs)
        {
            // The array is sized to the list and filled by index, so the order matches the list; a
            // list of three DTOs gives three dictionaries in the same order.
            Fighters = new Dictionary<byte, object>[fighterAdditionalDTOs.Count];
            for (var i = 0; i < fighterAdditionalDTOs.Count; i++)
            {
                Fighters[i] = fighterAdditionalDTOs[i].ToDictionary();
            }
        }

        [DataMember(Code = 40, IsOptional = false)]
        public Dictionary<byte, object>[] Fighters { get; private set; }
    }
}

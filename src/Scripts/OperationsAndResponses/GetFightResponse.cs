/*
 * Carries one FightDTO flattened into a byte-keyed dictionary under code 40; the static GetFight
 * helper converts that dictionary back into a FightDTO.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public class GetFightResponse : BaseResponse
    {  
        public GetFightResponse()
        {
        }

        public GetFightResponse(FightDTO fight)
        {
            Fight = fight.ToDictionary();
        }

        [DataMember(Code = 40, IsOptional = false)]
        public Dictionary<byte, object> Fight { get; private set; }
    }

    public static class GetFightResponseExt
    {
        /// <summary>
        /// Takes the response as an ordinary argument, so call it as
        /// GetFightResponseExt.GetFight(response).
        /// </summary>
        public static FightDTO GetFight(GetFightResponse response)
        {
            return response.Fight.ToDTO<FightDTO>();
        }
    }
}

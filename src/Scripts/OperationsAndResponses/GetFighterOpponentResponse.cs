/*
 * Carries one opponent as a FighterSimpleDTO flattened to a byte-keyed dictionary under code 38.
 * GetFightOpponent turns that dictionary back into a FighterSimpleDTO through ToDTO.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetFighterOpponentResponse : BaseResponse
    {
        public GetFighterOpponentResponse()
        {
        }

        /// <summary>
        /// The parameter named fight holds the opponent fighter, not a fight, and is stored as
        /// FightOpponent.
        /// </summary>
        public GetFighterOpponentResponse(FighterSimpleDTO fight)
        {
            FightOpponent = fight.ToDictionary();
        }

        [DataMember(Code = 38, IsOptional = false)]
        public Dictionary<byte, object> FightOpponent { get; private set; }
    }

    public static class GetFighterOpponentResponseExt
    {
        public static FighterSimpleDTO GetFightOpponent(this GetFighterOpponentResponse response)
        {
            return response.FightOpponent.ToDTO<FighterSimpleDTO>();
        }
    }
}

/*
 * A request that sends a fighter's id together with the fighter's tactics as a byte-keyed map of
 * values, passed through as given. Both fields are required.
 */
using System.Collections.Generic;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UpdateFighterTacticRequest : BaseRequest
    {
        public UpdateFighterTacticRequest()
        {
        }

        public UpdateFighterTacticRequest(long fighterId, Dictionary<byte, object> tactics)
        {
            FighterId = fighterId;
            Tactics = tactics;
        }

        [DataMember(Code = (byte)DataMemberCodes.FighterId, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = 126, IsOptional = false)]
        public Dictionary<byte, object> Tactics { get; private set; }
    }
}

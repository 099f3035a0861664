/*
 * Request asking for an opponent for one fighter at a byte difficulty level, with Dificulty under
 * code 149 and FighterId under code 167.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetFighterOpponentRequest : BaseRequest
    {
        public GetFighterOpponentRequest()
        {
        }

        public GetFighterOpponentRequest(byte dificulty, long fighterId)
        {
            Dificulty = dificulty;
            FighterId = fighterId;
        }

        [DataMember(Code = 149, IsOptional = false)]
        public byte Dificulty { get; private set; }

        /// <summary>
        /// Code 167 is also GetFightRequest.Id, which is an int there.
        /// </summary>
        [DataMember(Code = 167, IsOptional = false)]
        public long FighterId { get; private set; }
    }
}

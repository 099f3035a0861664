/*
 * Asks for the profile of one fighter, named by id.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterProfileInfoRequest : BaseRequest
    {
        public FighterProfileInfoRequest()
        {

        }

        public FighterProfileInfoRequest(long fighterId)
        {
            FighterId = fighterId;
        }

        /// <summary>
        /// Code 142 carries FighterId here, as in the other fighter requests.
        /// </summary>
        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; private set; }
    }
}

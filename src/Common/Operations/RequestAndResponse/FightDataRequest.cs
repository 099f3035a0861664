/*
 * Asks for the data of one fight, named by its id and sent under code 142, the same code the
 * fighter requests here use for FighterId.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FightDataRequest : BaseRequest
    {
        public FightDataRequest()
        {
        }

        public FightDataRequest(long fightId)
        {
            FightId = fightId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FightId { get; private set; }
    }
}

/*
 * Asks to complete resting for one fighter, named by its id.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class CompleteRestingRequest : BaseRequest
    {
        public CompleteRestingRequest()
        {
        }

        public CompleteRestingRequest(long fighterId)
        {
            FighterId = fighterId;
        }

        /// <summary>
        /// The setter is private, so outside code sets FighterId only through the constructor.
        /// </summary>
        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; private set; }
    }
}

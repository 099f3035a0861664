/*
 * Request carrying one fighter id, stored under data member code 142 and marked not optional.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FinishTrainingRequest : BaseRequest
    {
        /// <summary>
        /// The parameterless constructor leaves FighterId at zero until the public setter assigns
        /// it.
        /// </summary>
        public FinishTrainingRequest()
        {
        }

        public FinishTrainingRequest(long fighterId)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; set; }
    }
}

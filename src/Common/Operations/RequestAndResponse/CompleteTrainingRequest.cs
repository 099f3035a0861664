/*
 * Asks to complete training for one fighter named by id. Unlike the resting request, FighterId
 * here has a public setter.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class CompleteTrainingRequest : BaseRequest
    {
        public CompleteTrainingRequest()
        {
        }

        public CompleteTrainingRequest(long fighterId)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; set; }
    }
}

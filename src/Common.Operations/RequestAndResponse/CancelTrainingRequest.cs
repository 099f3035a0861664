/*
 * Asks to cancel a fighter's training. The fighter is named by a required FighterId under code
 * 142, the code that CampaignFightRequest and ChangeTalentRequest also use.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class CancelTrainingRequest : BaseRequest
    {
        public CancelTrainingRequest() : base()
        {
        }

        public CancelTrainingRequest(long fighterId) : base()
        {
            FighterId = fighterId;
        }

        [DataMember(Code = (byte)142, IsOptional = false)]
        public long FighterId { get; set; }
    }
}

/*
 * Starts a campaign fight for a fighter, optionally against a chosen opponent.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class CampaignFightRequest : BaseRequest
    {
        public CampaignFightRequest() { }

        /// <summary>
        /// OpponentId is assigned only when a value is passed, so a null argument leaves it null.
        /// It is the only optional field.
        /// </summary>
        public CampaignFightRequest(long fighterId, long? opponentId) {
            FighterId = fighterId;
            if (opponentId.HasValue)
                OpponentId = opponentId.Value;
        }

        [DataMember(Code = (byte)142, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = (byte)38, IsOptional = true)]
        public long? OpponentId { get; private set; }
    }
}

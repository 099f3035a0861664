/*
 * Request carrying three required long ids: a challenge id plus a red and a blue fighter id. Each
 * is fixed at construction because the setters are private.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class StartGymVsGymFightRequest : BaseRequest
    {
        public StartGymVsGymFightRequest()
        {
        }

        /// <summary>
        /// Arguments go in as challenge id, then red, then blue, while the properties are declared
        /// blue, challenge, red, so match them by name, not by position.
        /// </summary>
        public StartGymVsGymFightRequest(long challengeId, long redId, long blueId)
          : base()
        {
            ChallengeId = challengeId;
            RedId = redId;
            BlueId = blueId;
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.BlueFighterId)]
        public long BlueId { get; private set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ChallengeId)]
        public long ChallengeId { get; private set; }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.RedFighterId)]
        public long RedId { get; private set; }
    }
}

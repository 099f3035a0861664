/*
 * Response returning one long ChallengeId, which only the constructor or this class can set. The
 * default constructor leaves it at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class StartGymVsGymChallengeResponse : BaseResponse
    {
        public StartGymVsGymChallengeResponse()
        {
        }

        public StartGymVsGymChallengeResponse(long challengeId)
          : base()
        {
            ChallengeId = challengeId;
        }

        [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.ChallengeId)]
        public long ChallengeId { get; private set; }
    }
}

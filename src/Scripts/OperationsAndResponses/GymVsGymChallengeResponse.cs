/*
 * Carries one challenge as a ChallengeDTO flattened into a byte-keyed dictionary under optional
 * code 29; GetChallenge converts it back with ToDTO.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GymVsGymChallengeResponse : BaseResponse
    {
        public GymVsGymChallengeResponse()
        {
        }

        public GymVsGymChallengeResponse(ChallengeDTO challengeDTO)
            {
            Challenge = challengeDTO.ToDictionary();
            }

        /// <summary>
        /// The parameterless constructor leaves Challenge null, and GetChallenge passes whatever it
        /// holds straight to ToDTO.
        /// </summary>
        [DataMember(Code = 29, IsOptional = true)]
        public Dictionary<byte, object> Challenge { get; private set; }
    }

    public static class GymVsGymChallengeResponseExt
    {
        public static ChallengeDTO GetChallenge(this GymVsGymChallengeResponse response)
        {
            return response.Challenge.ToDTO<ChallengeDTO>();
        }
    }
}

/*
 * Binds GymVsGymChallengeRequest and GymVsGymChallengeResponse to an operation code, and marks the
 * operation as encrypted for the base class.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GymVsGymChallengeOperation : CustomBaseOperation<GymVsGymChallengeRequest, GymVsGymChallengeResponse>
    {
        #region ContructorsAndDestructors

        public GymVsGymChallengeOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GymVsGymChallenge operation code, paired with the GymVsGymChallengeFailed
        /// error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GymVsGymChallenge; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GymVsGymChallengeFailed; }
        }

        /// <summary>
        /// Returns true, which sets this operation apart from the unencrypted ones that do not
        /// override the member.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

/*
 * Binds StartGymVsGymChallengeRequest and StartGymVsGymChallengeResponse to an operation code, and
 * reports the operation as encrypted to the base class.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class StartGymVsGymChallengeOperation : CustomBaseOperation<StartGymVsGymChallengeRequest, StartGymVsGymChallengeResponse>
    {
        #region ContructorsAndDestructors

        public StartGymVsGymChallengeOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the StartGymVsGymChallenge operation code, paired with the
        /// StartGymVsGymChallengeFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.StartGymVsGymChallenge; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.StartGymVsGymChallengeFailed; }
        }

        /// <summary>
        /// Returns true, so this operation follows the encrypted path that BaseOperation provides.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

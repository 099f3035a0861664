/*
 * Binds GymVsGymMatchingRequest and GymVsGymMatchingResponse to an operation code, and marks the
 * operation as encrypted.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GymVsGymMatchingOperation : CustomBaseOperation<GymVsGymMatchingRequest, GymVsGymMatchingResponse>
    {
        #region ContructorsAndDestructors

        public GymVsGymMatchingOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// GymVsGymMatching is the operation code; GymVsGymMatchingFailed is the matching error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GymVsGymMatching; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GymVsGymMatchingFailed; }
        }

        /// <summary>
        /// Overridden to true, so BaseOperation treats this operation as encrypted.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

/*
 * Binds FinishTrainingRequest and FinishTrainingResponse to an operation code; callback checks and
 * post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FinishTrainingOperation : CustomBaseOperation<FinishTrainingRequest, FinishTrainingResponse>
    {
        #region ContructorsAndDestructors

        public FinishTrainingOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// FinishTraining is the operation code, paired with the FinishTrainingFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.FinishTraining; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FinishTrainingFailed; }
        }

        #endregion
    }
}

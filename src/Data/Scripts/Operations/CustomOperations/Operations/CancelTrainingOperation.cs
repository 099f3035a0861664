/*
 * Ties CancelTrainingRequest and CancelTrainingResponse to fixed operation and error codes;
 * besides these overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class CancelTrainingOperation : CustomBaseOperation<CancelTrainingRequest, CancelTrainingResponse>
    {
        #region ContructorsAndDestructors

        public CancelTrainingOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.CancelTraining; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.CancelTrainingFailed; }
        }

        #endregion
    }
}

/*
 * Binds StartTrainingRequest and StartTrainingResponse to an operation code; callback checks and
 * post-processing are inherited.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class StartTrainingOperation : CustomBaseOperation<StartTrainingRequest, StartTrainingResponse>
    {
        #region ContructorsAndDestructors

        public StartTrainingOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the StartTraining operation code together with the StartTrainingFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.StartTraining; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.StartTrainingFailed; }
        }

        #endregion
    }
}

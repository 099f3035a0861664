/*
 * Binds TrainingsRequest and TrainingsResponse to an operation code; everything else is inherited
 * from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class TrainingsOperation : CustomBaseOperation<TrainingsRequest, TrainingsResponse>
    {
        #region ContructorsAndDestructors

        public TrainingsOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Trainings is the operation code and TrainingsFailed the matching error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.Trainings; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.TrainingsFailed; }
        }

        #endregion
    }
}

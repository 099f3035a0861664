/*
 * Binds GymTrainersRequest and GymTrainersResponse to an operation code; callback checks and
 * post-processing are inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GymTrainersOperation : CustomBaseOperation<GymTrainersRequest, GymTrainersResponse>
    {
        #region ContructorsAndDestructors

        public GymTrainersOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GymTrainers operation code, paired with the GymTrainersFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GymTrainers; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GymTrainersFailed; }
        }

        #endregion
    }
}

/*
 * Binds HireGymTrainerRequest and HireGymTrainerResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class HireGymTrainerOperation : CustomBaseOperation<HireGymTrainerRequest, HireGymTrainerResponse>
    {
        #region ContructorsAndDestructors

        public HireGymTrainerOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// HireGymTrainer is the operation code and HireGymTrainerFailed its error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.HireGymTrainer; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.HireGymTrainerFailed; }
        }

        #endregion
    }
}

/*
 * Binds UpdateFighterTacticRequest and UpdateFighterTacticResponse to an operation code; callback
 * checks and post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UpdateFighterTacticOperation : CustomBaseOperation<UpdateFighterTacticRequest, UpdateFighterTacticResponse>
    {
        #region ContructorsAndDestructors

        public UpdateFighterTacticOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// UpdateFighterTactic is the operation code and UpdateFighterTacticFailed its error code;
        /// nothing else is overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UpdateFighterTactic; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UpdateFighterTacticFailed; }
        }

        #endregion
    }
}

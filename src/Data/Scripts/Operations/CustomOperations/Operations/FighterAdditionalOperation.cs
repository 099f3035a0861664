/*
 * Binds FighterAdditionalRequest and FighterAdditionalResponse to an operation code; the rest of
 * the behaviour comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FighterAdditionalOperation : CustomBaseOperation<FighterAdditionalRequest, FighterAdditionalResponse>
    {
        #region ContructorsAndDestructors

        public FighterAdditionalOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the FighterAdditional operation code, paired with the FighterAdditionalFailed
        /// error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.FighterAdditional; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FighterAdditionalFailed; }
        }

        #endregion
    }
}

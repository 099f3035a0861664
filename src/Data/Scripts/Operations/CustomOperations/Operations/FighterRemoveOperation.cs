/*
 * Binds FighterRemoveRequest and FighterRemoveResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FighterRemoveOperation : CustomBaseOperation<FighterRemoveRequest, FighterRemoveResponse>
    {
        #region ContructorsAndDestructors

        public FighterRemoveOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the FighterRemove operation code together with the FighterRemoveFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.FighterRemove; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FighterRemoveFailed; }
        }

        #endregion
    }
}

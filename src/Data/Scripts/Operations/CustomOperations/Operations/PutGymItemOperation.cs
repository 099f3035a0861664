/*
 * Binds PutGymItemRequest and PutGymItemResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class PutGymItemOperation : CustomBaseOperation<PutGymItemRequest, PutGymItemResponse>
    {
        #region ContructorsAndDestructors

        public PutGymItemOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the PutGymItem operation code together with the PutGymItemFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.PutGymItem; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.PutGymItemFailed; }
        }

        #endregion
    }
}

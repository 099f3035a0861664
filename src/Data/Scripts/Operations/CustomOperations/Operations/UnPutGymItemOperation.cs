/*
 * Binds UnPutGymItemRequest and UnPutGymItemResponse to an operation code; the rest of the
 * behaviour comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UnPutGymItemOperation : CustomBaseOperation<UnPutGymItemRequest, UnPutGymItemResponse>
    {
        #region ContructorsAndDestructors

        public UnPutGymItemOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the UnPutGymItem operation code, paired with the UnPutGymItemFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UnPutGymItem; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UnPutGymItemFailed; }
        }

        #endregion
    }
}

/*
 * Binds BuyGymItemRequest and BuyGymItemResponse to an operation code; the rest of the behaviour
 * comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class BuyGymItemOperation : CustomBaseOperation<BuyGymItemRequest, BuyGymItemResponse>
    {
        #region ContructorsAndDestructors

        public BuyGymItemOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// BuyGymItem is the operation code and BuyGymItemFailed its error code; nothing else is
        /// overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.BuyGymItem; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.BuyGymItemFailed; }
        }

        #endregion
    }
}

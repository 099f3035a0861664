/*
 * Binds SellGymItemRequest and SellGymItemResponse to an operation code; the rest of the behaviour
 * is inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using UnityEngine;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class SellGymItemOperation : CustomBaseOperation<SellGymItemRequest, SellGymItemResponse>
    {
        #region ContructorsAndDestructors

        public SellGymItemOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the SellGymItem operation code, paired with the SellGymItemFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.SellGymItem; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.SellGymItemFailed; }
        }

        #endregion
    }
}

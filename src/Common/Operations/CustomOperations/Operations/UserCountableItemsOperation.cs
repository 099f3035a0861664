/*
 * Binds UserCountableItemsRequest and UserCountableItemsResponse to an operation code; everything
 * else is inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class UserCountableItemsOperation : CustomBaseOperation<UserCountableItemsRequest, UserCountableItemsResponse>
    {
        #region ContructorsAndDestructors

        public UserCountableItemsOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// UserCountableItems is the operation code and UserCountableItemsFailed its error code; no
        /// other members are overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UserCountableItems; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UserCountableItemsFailed; }
        }

        #endregion
    }
}

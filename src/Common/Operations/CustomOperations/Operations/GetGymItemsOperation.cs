/*
 * Binds GetGymItemsRequest and GetGymItemsResponse to an operation code; callback checks and
 * post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GetGymItemsOperation : CustomBaseOperation<GetGymItemsRequest, GetGymItemsResponse>
    {
        #region ContructorsAndDestructors

        public GetGymItemsOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// GetGymItems is the operation code and GetGymItemsFailed the matching error code; no
        /// other members are overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetGymItems; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetGymItemsFailed; }
        }

        #endregion
    }
}

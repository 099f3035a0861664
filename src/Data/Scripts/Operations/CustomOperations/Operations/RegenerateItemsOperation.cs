/*
 * Binds RegenerateItemsRequest and RegenerateItemsResponse to an operation code; callback checks
 * and post-processing come from CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
namespace Common.Operations.CustomOperations
{
    public class RegenerateItemsOperation : CustomBaseOperation<RegenerateItemsRequest, RegenerateItemsResponse>
    {
        #region ContructorsAndDestructors

        public RegenerateItemsOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// RegenerateItems is the operation code and RegenerateItemsFailed the matching error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.RegenerateItems; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.RegenerateItemsFailed; }
        }

        #endregion
    }
}

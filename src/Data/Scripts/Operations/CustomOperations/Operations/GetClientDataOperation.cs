/*
 * Binds GetClientDataRequest and GetClientDataResponse to an operation code; the rest of the
 * behaviour is inherited from CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GetClientDataOperation : CustomBaseOperation<GetClientDataRequest, GetClientDataResponse>
    {
        #region ContructorsAndDestructors

        public GetClientDataOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GetClientData operation code; the error code below is GetClientDataFailed.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetClientData; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetClientDataFailed; }
        }

        #endregion
    }
}

/*
 * Binds GetUserGymInfoRequest and GetUserGymInfoResponse to an operation code; callback checks and
 * post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GetUserGymInfoOperation : CustomBaseOperation<GetUserGymInfoRequest, GetUserGymInfoResponse>
    {
        #region ContructorsAndDestructors

        public GetUserGymInfoOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GetUserGymInfo operation code; the error code below is
        /// GetUserGymInfoFailed.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetUserGymInfo; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetUserGymInfoFailed; }
        }

        #endregion
    }
}

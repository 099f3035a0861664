/*
 * Binds UserInfoRequest and UserInfoResponse to an operation code; callback checks and
 * post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class UserInfoOperation : CustomBaseOperation<UserInfoRequest, UserInfoResponse>
    {
        #region ContructorsAndDestructors

        public UserInfoOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// The UserInfo operation code and its UserInfoFailed error code are the only values this
        /// class supplies.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UserInfo; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UserInfoFailed; }
        }

        #endregion
    }
}

/*
 * Declares the UpdateUserInfo operation as a CustomBaseOperation typed by its request and response
 * classes. The class adds only an empty constructor and two overrides, which return the
 * UpdateUserInfo operation code and the UpdateUserInfoFailed error code.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UpdateUserInfoOperation : CustomBaseOperation<UpdateUserInfoRequest, UpdateUserInfoResponse>
    {
        #region ContructorsAndDestructors

        public UpdateUserInfoOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UpdateUserInfo; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UpdateUserInfoFailed; }
        }

        #endregion
    }
}

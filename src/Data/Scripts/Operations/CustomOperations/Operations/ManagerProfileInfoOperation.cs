/*
 * Ties ManagerProfileInfoRequest and ManagerProfileInfoResponse to fixed operation and error
 * codes; besides these overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ManagerProfileInfoOperation : CustomBaseOperation<ManagerProfileInfoRequest, ManagerProfileInfoResponse>
    {
        #region ContructorsAndDestructors

        public ManagerProfileInfoOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ManagerProfileInfo; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ManagerProfileInfoFailed; }
        }

        #endregion
    }
}

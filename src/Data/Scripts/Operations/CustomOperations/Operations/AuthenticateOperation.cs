/*
 * Binds AuthenticateRequest and AuthenticateResponse to an operation code, and marks the operation
 * as encrypted for the base class.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;
using Common.Operations;

namespace Common.Operations.CustomOperations
{
    public class AuthenticateOperation : CustomBaseOperation<AuthenticateRequest, AuthenticateResponse>
    {
        #region ContructorsAndDestructors

        public AuthenticateOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the Authenticate operation code, paired with the AuthenticateFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.Authenticate; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.AuthenticateFailed; }
        }

        /// <summary>
        /// Returns true, so this operation takes the encrypted handling defined in BaseOperation
        /// rather than the default.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }
       
        #endregion
    }
}

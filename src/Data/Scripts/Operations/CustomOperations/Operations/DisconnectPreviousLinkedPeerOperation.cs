/*
 * Ties DisconnectPreviousLinkedPeerRequest and DisconnectPreviousLinkedPeerResponse to fixed
 * operation and error codes; besides these two overrides the class has only an empty constructor
 * and holds no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class DisconnectPreviousLinkedPeerOperation : CustomBaseOperation<DisconnectPreviousLinkedPeerRequest, DisconnectPreviousLinkedPeerResponse>
    {
        #region ContructorsAndDestructors

        public DisconnectPreviousLinkedPeerOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read, whatever the instance.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.DisconnectPreviousLinkedPeer; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.DisconnectPreviousLinkedPeerFailed; }
        }

        #endregion
    }
}

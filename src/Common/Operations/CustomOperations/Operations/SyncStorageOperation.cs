/*
 * Binds SyncStorageRequest and SyncStorageResponse to an operation code, and reports the operation
 * as encrypted to the base class.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class SyncStorageOperation : CustomBaseOperation<SyncStorageRequest, SyncStorageResponse>
    {
        #region ContructorsAndDestructors

        public SyncStorageOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the SyncStorage operation code, paired with the SyncStorageFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.SyncStorage; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.SyncStorageFailed; }
        }

        /// <summary>
        /// Returns true, so BaseOperation handles this operation as an encrypted one.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

/*
 * Binds SetClientDataRequest and SetClientDataResponse to an operation code; everything else comes
 * from CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class SetClientDataOperation : CustomBaseOperation<SetClientDataRequest, SetClientDataResponse>
    {
        #region ContructorsAndDestructors

        public SetClientDataOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// SetClientData is the operation code and SetClientDataFailed its error code; no other
        /// members are overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.SetClientData; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.SetClientDataFailed; }
        }

        #endregion
    }
}

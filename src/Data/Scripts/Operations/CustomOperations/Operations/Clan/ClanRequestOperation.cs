/*
 * Binds ClanRequest and ClanRequestResponse to an operation code; callback checks and
 * post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanRequestOperation : CustomBaseOperation<ClanRequest, ClanRequestResponse>
    {
        #region ContructorsAndDestructors

        public ClanRequestOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanRequest operation code, paired with the ClanRequestFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanRequest; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanRequestFailed; }
        }

        #endregion
    }
}

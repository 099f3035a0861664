/*
 * Binds ClanDisbandRequest and ClanDisbandResponse to an operation code; callback checks and
 * post-processing are inherited.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanDisbandOperation : CustomBaseOperation<ClanDisbandRequest, ClanDisbandResponse>
    {
        #region ContructorsAndDestructors

        public ClanDisbandOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// The ClanDisband operation code and its ClanDisbandFailed error code are the only values
        /// this class adds.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanDisband; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanDisbandFailed; }
        }

        #endregion
    }
}

/*
 * Binds ClanListRequest and ClanListResponse to an operation code; everything else comes from
 * CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanListOperation : CustomBaseOperation<ClanListRequest, ClanListResponse>
    {
        #region ContructorsAndDestructors

        public ClanListOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ClanList is the operation code and ClanListFailed its error code; no other members are
        /// overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanList; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanListFailed; }
        }

        #endregion
    }
}

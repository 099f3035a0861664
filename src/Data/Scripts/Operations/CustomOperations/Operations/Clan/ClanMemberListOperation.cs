/*
 * Binds ClanMemberListRequest and ClanMemberListResponse to an operation code; everything else
 * comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanMemberListOperation : CustomBaseOperation<ClanMemberListRequest, ClanMemberListResponse>
    {
        #region ContructorsAndDestructors

        public ClanMemberListOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanMemberList operation code, paired with the ClanMemberListFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanMemberList; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanMemberListFailed; }
        }

        #endregion
    }
}

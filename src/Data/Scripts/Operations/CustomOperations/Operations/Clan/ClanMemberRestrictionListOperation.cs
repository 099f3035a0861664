/*
 * Binds ClanMemberRestrictionListRequest and ClanMemberRestrictionListResponse to an operation
 * code; the rest of the behaviour comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanMemberRestrictionListOperation : CustomBaseOperation<ClanMemberRestrictionListRequest, ClanMemberRestrictionListResponse>
    {
        #region ContructorsAndDestructors

        public ClanMemberRestrictionListOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanMemberRestrictionList operation code, paired with the
        /// ClanMemberRestrictionListFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanMemberRestrictionList; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanMemberRestrictionListFailed; }
        }

        #endregion
    }
}

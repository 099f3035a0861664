/*
 * Binds ClanMemberRankUpdateRequest and ClanMemberRankUpdateResponse to an operation code;
 * callback checks and post-processing are inherited.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanMemberRankUpdateOperation : CustomBaseOperation<ClanMemberRankUpdateRequest, ClanMemberRankUpdateResponse>
    {
        #region ContructorsAndDestructors

        public ClanMemberRankUpdateOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ClanMemberRankUpdate is the operation code and ClanMemberRankUpdateFailed the matching
        /// error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanMemberRankUpdate; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanMemberRankUpdateFailed; }
        }

        #endregion
    }
}

/*
 * Binds ClanInvitationRequest and ClanInvitationResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanInvitationOperation : CustomBaseOperation<ClanInvitationRequest, ClanInvitationResponse>
    {
        #region ContructorsAndDestructors

        public ClanInvitationOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ClanInvitation is the operation code and ClanInvitationFailed the matching error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanInvitation; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanInvitationFailed; }
        }

        #endregion
    }
}

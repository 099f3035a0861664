/*
 * Binds ClanLeaveRequest and ClanLeaveResponse to an operation code; the rest of the behaviour is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanLeaveOperation : CustomBaseOperation<ClanLeaveRequest, ClanLeaveResponse>
    {
        #region ContructorsAndDestructors

        public ClanLeaveOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanLeave operation code together with the ClanLeaveFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanLeave; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanLeaveFailed; }
        }

        #endregion
    }
}

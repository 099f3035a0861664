/*
 * Binds LeaveTournamentRequest and LeaveTournamentResponse to an operation code; callback checks
 * and post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Tournaments;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class LeaveTournamentOperation : CustomBaseOperation<LeaveTournamentRequest, LeaveTournamentResponse>
    {
        #region ContructorsAndDestructors

        public LeaveTournamentOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// LeaveTournament is the operation code and LeaveTournamentFailed the matching error code;
        /// no other members are overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.LeaveTournament; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.LeaveTournamentFailed; }
        }

        #endregion
    }
}

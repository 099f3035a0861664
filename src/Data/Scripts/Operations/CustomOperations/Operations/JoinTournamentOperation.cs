/*
 * Binds JoinTournamentRequest and JoinTournamentResponse to an operation code; the rest of the
 * behaviour comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Tournaments;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class JoinTournamentOperation : CustomBaseOperation<JoinTournamentRequest, JoinTournamentResponse>
    {
        #region ContructorsAndDestructors

        public JoinTournamentOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the JoinTournament operation code, paired with the JoinTournamentFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.JoinTournament; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.JoinTournamentFailed; }
        }

        #endregion
    }
}

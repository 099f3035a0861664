/*
 * Binds ListTournamentBracketsRequest and ListTournamentBracketsResponse to an operation code;
 * everything else is inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Tournaments;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ListTournamentBracketsOperation : CustomBaseOperation<ListTournamentBracketsRequest, ListTournamentBracketsResponse>
    {
        #region ContructorsAndDestructors

        public ListTournamentBracketsOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ListTournamentBrackets operation code, paired with the
        /// ListTournamentBracketsFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ListTournamentBrackets; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ListTournamentBracketsFailed; }
        }

        #endregion
    }
}

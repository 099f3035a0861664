/*
 * Binds ListTournamentsRequest and ListTournamentsResponse to an operation code; callback checks
 * and post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Tournaments;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ListTournamentsOperation : CustomBaseOperation<ListTournamentsRequest, ListTournamentsResponse>
    {
        #region ContructorsAndDestructors

        public ListTournamentsOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ListTournaments is the operation code and ListTournamentsFailed its error code; nothing
        /// else is overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ListTournaments; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ListTournamentsFailed; }
        }

        #endregion
    }
}

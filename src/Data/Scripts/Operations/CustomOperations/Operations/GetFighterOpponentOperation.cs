/*
 * Binds GetFighterOpponentRequest and GetFighterOpponentResponse to an operation code; everything
 * else comes from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GetFighterOpponentOperation : CustomBaseOperation<GetFighterOpponentRequest, GetFighterOpponentResponse>
    {
        #region ContructorsAndDestructors

        public GetFighterOpponentOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// GetFighterOpponent is the operation code and GetFighterOpponentFailed the matching error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetFighterOpponent; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetFighterOpponentFailed; }
        }

        #endregion
    }
}

/*
 * Ties NextFighterOpponentRequest and NextFighterOpponentResponse to fixed operation and error
 * codes; besides these two overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class NextFighterOpponentOperation : CustomBaseOperation<NextFighterOpponentRequest, NextFighterOpponentResponse>
    {
        #region ContructorsAndDestructors

        public NextFighterOpponentOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.NextFighterOpponent; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.NextFighterOpponentFailed; }
        }

        #endregion
    }
}

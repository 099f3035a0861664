/*
 * Binds UserFightersRequest and UserFightersResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UserFightersOperation : CustomBaseOperation<UserFightersRequest, UserFightersResponse>
    {
        #region ContructorsAndDestructors

        public UserFightersOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the UserFighters operation code together with the UserFightersFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UserFighters; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UserFightersFailed; }
        }

        #endregion
    }
}

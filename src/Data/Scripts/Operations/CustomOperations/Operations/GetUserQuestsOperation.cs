/*
 * Ties GetUserQuestsRequest and GetUserQuestsResponse to fixed operation and error codes; besides
 * these overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GetUserQuestsOperation : CustomBaseOperation<GetUserQuestsRequest, GetUserQuestsResponse>
    {
        #region ContructorsAndDestructors

        public GetUserQuestsOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetUserQuests; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetUserQuestsFailed; }
        }

        #endregion
    }
}

/*
 * Ties GetHighscoresRequest and GetHighscoresResponse to fixed operation and error codes; besides
 * these overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GetHighscoresOperation : CustomBaseOperation<GetHighscoresRequest, GetHighscoresResponse>
    {
        #region ContructorsAndDestructors

        public GetHighscoresOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetHighscores; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetHighscoresFailed; }
        }

        #endregion
    }
}

/*
 * Ties FighterRecruitManuallyRequest and FighterRecruitManuallyResponse to fixed operation and
 * error codes; besides these two overrides the class has only an empty constructor and holds no
 * state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FighterRecruitManuallyOperation : CustomBaseOperation<FighterRecruitManuallyRequest, FighterRecruitManuallyResponse>
    {
        #region ContructorsAndDestructors

        public FighterRecruitManuallyOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.FighterRecruitManually; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FighterRecruitManuallyFailed; }
        }

        #endregion
    }
}

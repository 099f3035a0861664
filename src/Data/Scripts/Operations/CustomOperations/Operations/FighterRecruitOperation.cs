/*
 * Binds FighterRecruitRequest and FighterRecruitResponse to an operation code; everything else is
 * inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FighterRecruitOperation : CustomBaseOperation<FighterRecruitRequest, FighterRecruitResponse>
    {
        #region ContructorsAndDestructors

        public FighterRecruitOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// FighterRecruit is the operation code and FighterRecruitFailed its error code; nothing
        /// else is overridden.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.FighterRecruit; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FighterRecruitFailed; }
        }

        #endregion
    }
}

/*
 * Binds FightRequest and FightResponse to an operation code; everything else is inherited from
 * CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class FightOperation : CustomBaseOperation<FightRequest, FightResponse>
    {
        #region ContructorsAndDestructors

        public FightOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Fight is the operation code and FightFailed the matching error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.Fight; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.FightFailed; }
        }

        #endregion
    }
}

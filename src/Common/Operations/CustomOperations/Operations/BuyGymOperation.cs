/*
 * Binds BuyGymRequest and BuyGymResponse to an operation code; sending, callback checks and
 * post-processing all come from CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class BuyGymOperation : CustomBaseOperation<BuyGymRequest, BuyGymResponse>
    {
        #region ContructorsAndDestructors

        public BuyGymOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Only the two codes are overridden here: the BuyGym operation code and the BuyGymFailed
        /// error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.BuyGym; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.BuyGymFailed; }
        }

        #endregion
    }
}

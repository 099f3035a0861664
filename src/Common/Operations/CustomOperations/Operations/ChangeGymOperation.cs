/*
 * Binds ChangeGymRequest and ChangeGymResponse to an operation code; everything else is inherited
 * from CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class ChangeGymOperation : CustomBaseOperation<ChangeGymRequest, ChangeGymResponse>
    {
        #region ContructorsAndDestructors

        public ChangeGymOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// The ChangeGym code and its ChangeGymFailed error code are the only values this class
        /// adds to the base behaviour.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ChangeGym; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ChangeGymFailed; }
        }

        #endregion
    }
}

/*
 * Binds GetGymsRequest and GetGymsResponse to an operation code; all other behaviour comes from
 * CustomBaseOperation.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GetGymsOperation : CustomBaseOperation<GetGymsRequest, GetGymsResponse>
    {
        #region ContructorsAndDestructors

        public GetGymsOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// The GetGyms operation code and its GetGymsFailed error code are the only values this
        /// class supplies.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetGyms; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetGymsFailed; }
        }

        #endregion
    }
}

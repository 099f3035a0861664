/*
 * Binds StartGymVsGymFightRequest and StartGymVsGymFightResponse to an operation code, and reports
 * the operation as encrypted.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class StartGymVsGymFightOperation : CustomBaseOperation<StartGymVsGymFightRequest, StartGymVsGymFightResponse>
    {
        #region ContructorsAndDestructors

        public StartGymVsGymFightOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// StartGymVsGymFight is the operation code and StartGymVsGymFightFailed the error code
        /// used for a failure.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.StartGymVsGymFight; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.StartGymVsGymFightFailed; }
        }

        /// <summary>
        /// Overridden to true, unlike the operations that leave the base value in place.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

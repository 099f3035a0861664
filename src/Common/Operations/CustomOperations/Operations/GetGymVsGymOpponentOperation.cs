/*
 * Binds GetGymVsGymOpponentRequest and GetGymVsGymOpponentResponse to an operation code, and marks
 * the operation as encrypted for the base class.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GetGymVsGymOpponentOperation : CustomBaseOperation<GetGymVsGymOpponentRequest, GetGymVsGymOpponentResponse>
    {
        #region ContructorsAndDestructors

        public GetGymVsGymOpponentOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GetGymVsGymOpponent operation code, paired with the
        /// GetGymVsGymOpponentFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetGymVsGymOpponent; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetGymVsGymOpponentFailed; }
        }

        /// <summary>
        /// Returns true, unlike the operations that leave this member to its base value.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

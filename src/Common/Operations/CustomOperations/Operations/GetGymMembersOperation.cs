/*
 * Binds GetGymMembersRequest and GetGymMembersResponse to an operation code; the rest of the
 * behaviour is inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GetGymMembersOperation : CustomBaseOperation<GetGymMembersRequest, GetGymMembersResponse>
    {
        #region ContructorsAndDestructors

        public GetGymMembersOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the GetGymMembers operation code and, below it, the GetGymMembersFailed error
        /// code for this operation.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetGymMembers; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetGymMembersFailed; }
        }

        #endregion
    }
}

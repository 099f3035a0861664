/*
 * Binds ClanLeadershipPassRequest and ClanLeadershipPassResponse to an operation code; callback
 * checks and post-processing come from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanLeadershipPassOperation : CustomBaseOperation<ClanLeadershipPassRequest, ClanLeadershipPassResponse>
    {
        #region ContructorsAndDestructors

        public ClanLeadershipPassOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ClanLeadershipPass is the operation code, paired with the ClanLeadershipPassFailed error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanLeadershipPass; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanLeadershipPassFailed; }
        }

        #endregion
    }
}

/*
 * Binds ClanCreationRequest and ClanCreationResponse to an operation code; callback checks and
 * post-processing are inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanCreationOperation : CustomBaseOperation<ClanCreationRequest, ClanCreationResponse>
    {
        #region ContructorsAndDestructors

        public ClanCreationOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanCreation operation code, paired with the ClanCreationFailed error code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanCreation; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanCreationFailed; }
        }

        #endregion
    }
}

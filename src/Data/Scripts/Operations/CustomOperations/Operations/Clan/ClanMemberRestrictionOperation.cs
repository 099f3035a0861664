/*
 * Binds ClanMemberRestrictionRequest and ClanMemberRestrictionResponse to an operation code;
 * everything else is inherited from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanMemberRestrictionOperation : CustomBaseOperation<ClanMemberRestrictionRequest, ClanMemberRestrictionResponse>
    {
        #region ContructorsAndDestructors

        public ClanMemberRestrictionOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// ClanMemberRestriction is the operation code and ClanMemberRestrictionFailed its error
        /// code.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanMemberRestriction; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanMemberRestrictionFailed; }
        }

        #endregion
    }
}

/*
 * Ties GetCampaignFightersRequest and GetCampaignFightersResponse to fixed operation and error
 * codes; besides these two overrides the class has only an empty constructor and no state.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class GetCampaignFightersOperation : CustomBaseOperation<GetCampaignFightersRequest, GetCampaignFightersResponse>
    {
        #region ContructorsAndDestructors

        public GetCampaignFightersOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Returns the same enum member on every read.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GetCampaignFighters; }
        }

        /// <summary>
        /// Its failure counterpart, also constant.
        /// </summary>
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GetCampaignFightersFailed; }
        }

        #endregion
    }
}

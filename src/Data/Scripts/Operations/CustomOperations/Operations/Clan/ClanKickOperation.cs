/*
 * Binds ClanKickRequest and ClanKickResponse to an operation code; everything else is inherited
 * from CustomBaseOperation.
 */
using Common.Operations.RequestAndResponse.Clans;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class ClanKickOperation : CustomBaseOperation<ClanKickRequest, ClanKickResponse>
    {
        #region ContructorsAndDestructors

        public ClanKickOperation() { }
        
        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// Supplies the ClanKick operation code; the error code below is ClanKickFailed.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.ClanKick; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.ClanKickFailed; }
        }

        #endregion
    }
}

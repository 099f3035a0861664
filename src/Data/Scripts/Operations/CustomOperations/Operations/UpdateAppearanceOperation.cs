/*
 * Declares the UpdateAppearance operation as a CustomBaseOperation over UpdateAppearanceRequest
 * and UpdateAppearanceResponse. Its only own code is an empty constructor and two overrides, which
 * return the UpdateAppearance operation code and the UpdateAppearanceFailed error code.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UpdateAppearanceOperation : CustomBaseOperation<UpdateAppearanceRequest, UpdateAppearanceResponse>
    {
        #region ContructorsAndDestructors

        public UpdateAppearanceOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UpdateAppearance; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UpdateAppearanceFailed; }
        }

        #endregion
    }
}

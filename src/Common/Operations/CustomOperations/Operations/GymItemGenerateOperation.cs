/*
 * Binds GymItemGenerateRequest and GymItemGenerateResponse to an operation code, and reports
 * itself as encrypted to the base class.
 */
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;

namespace Common.Operations.CustomOperations
{
    public class GymItemGenerateOperation : CustomBaseOperation<GymItemGenerateRequest, GymItemGenerateResponse>
    {
        #region ContructorsAndDestructors

        public GymItemGenerateOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        /// <summary>
        /// GymItemGenerate is the operation code and GymItemGenerateFailed the error code reported
        /// for a failure.
        /// </summary>
        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.GymItemGenerate; }
        }
        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.GymItemGenerateFailed; }
        }
        /// <summary>
        /// Overridden to true, so this operation takes whatever encrypted handling BaseOperation
        /// applies.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        #endregion
    }
}

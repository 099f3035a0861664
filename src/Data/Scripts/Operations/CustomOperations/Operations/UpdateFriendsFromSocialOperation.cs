/*
 * Declares the UpdateFriendsFromSocial operation as a CustomBaseOperation typed by
 * UpdateFriendsFromSocialRequest and UpdateFriendsFromSocialResponse. It adds only an empty
 * constructor and two overrides, which give the UpdateFriendsFromSocial operation code and the
 * UpdateFriendsFromSocialFailed error code.
 */
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    public class UpdateFriendsFromSocialOperation : CustomBaseOperation<UpdateFriendsFromSocialRequest, UpdateFriendsFromSocialResponse>
    {
        #region ContructorsAndDestructors

        public UpdateFriendsFromSocialOperation() { }

        #endregion

        #region ProtectedMethodsToBeImplemented

        protected override CustomOperationCode CodeType
        {
            get { return CustomOperationCode.UpdateFriendsFromSocial; }
        }

        protected override CustomErrorCode ErrorCodeType
        {
            get { return CustomErrorCode.UpdateFriendsFromSocialFailed; }
        }

        #endregion
    }
}

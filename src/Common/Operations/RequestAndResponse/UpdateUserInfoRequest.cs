/*
 * A request that carries a new manager name and gym name. Both are optional fields and use the
 * same codes as the matching fields of UserInfoResponse.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UpdateUserInfoRequest : BaseRequest
    {
        public UpdateUserInfoRequest()
        {
        }

        // A null name is left unchanged.
        public UpdateUserInfoRequest(string managerName, string gymName)
        {
            ManagerName = managerName;
            GymName = gymName;
        }

        [DataMember(Code = (byte)DataMemberCodes.ManagerName, IsOptional = true)]
        public string ManagerName { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.GymName, IsOptional = true)]
        public string GymName { get; private set; }
    }
}

/*
 * A request sending the manager name, nationality, platform type and device token as data members.
 * Only PlatformType is marked required, and the other three are optional. The parameterless
 * constructor leaves all four at their default values.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UserInfoRequest : BaseRequest
    {
        public UserInfoRequest()
        {
        }

        public UserInfoRequest(string managerName, int nationality, byte platformType, string deviceToken)
        {
            ManagerName = managerName;
            Nationality = nationality;
            PlatformType = platformType;
            DeviceToken = deviceToken;
        }

        [DataMember(Code = (byte)DataMemberCodes.ManagerName, IsOptional = true)]
        public string ManagerName { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.Nationality, IsOptional = true)]
        public int Nationality { get; private set; }

        [DataMember(Code = 121, IsOptional = false)]
        public byte PlatformType { get; private set; }

        [DataMember(Code = 122, IsOptional = true)]
        public string DeviceToken { get; private set; }
    }
}

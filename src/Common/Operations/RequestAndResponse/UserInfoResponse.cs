/*
 * A response describing the user: the id, the manager and gym names, the nationality, the storage
 * gym type id and the user's logins. Logins are turned into byte-keyed dictionaries on
 * construction, and the GetLogins extension turns them back into LoginInfoDTO objects, so callers
 * read typed logins instead of the raw dictionaries.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects.Clan;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UserInfoResponse : BaseResponse
    {
        public UserInfoResponse()
        {
        }

        public UserInfoResponse(long userId, string managerName, string gymName, short nationality, byte storageGymTypeId, IEnumerable<LoginInfoDTO> logins)
        {
            UserId = userId;
            ManagerName = managerName;
            GymName = gymName;
            Nationality = nationality;
            StorageGymTypeId = storageGymTypeId;
            Logins = logins.ToDictionaryList();
        }

        [DataMember(Code = (byte)DataMemberCodes.UserId, IsOptional = false)]
        public long UserId { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.ManagerName, IsOptional = true)]
        public string ManagerName { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.GymName, IsOptional = true)]
        public string GymName { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.Nationality, IsOptional = false)]
        public short Nationality { get; private set; }

        [DataMember(Code = (byte)DataMemberCodes.StorageGymTypeId, IsOptional = false)]
        public byte StorageGymTypeId { get; private set; }

        /// <summary>
        /// This field is optional, so a received response may lack it, in which case GetLogins
        /// works on an unset list.
        /// </summary>
        [DataMember(Code = 124, IsOptional = true)]
        public List<Dictionary<byte, object>> Logins { get; private set; }
    }

    public static class UserInfoResponseExt
    {
        public static IEnumerable<LoginInfoDTO> GetLogins(this UserInfoResponse response)
        {
            return response.Logins.ToDTOEnumerable<LoginInfoDTO>();
        }
    }
}

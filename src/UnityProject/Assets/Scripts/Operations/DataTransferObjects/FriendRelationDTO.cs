/*
 * Links a user id and name to a friendship status, with optional friend details nested as a
 * dictionary made from a FriendDTO. GetFriendInfo turns that dictionary back into a FriendDTO.
 */
using Common.Enums;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;

namespace Common.Operations.DataTransferObjects
{
    public class FriendRelationDTO : BaseDTO
    {
        public FriendRelationDTO()
        {
        }

        public FriendRelationDTO(long userId, string name, FriendStatusType status, FriendDTO info)
        {
            UserId = userId;
            Name = name;
            // The enum is cast to byte before being widened into the short field, so only the low
            // eight bits of its value are kept.
            Status = (byte)status;
            // A null info leaves Info null, which matches its IsOptional flag.
            if (info != null)
            {
                Info = info.ToDictionary();
            }
        }

        [DataMember(Code = 218, IsOptional = true)]
        public Dictionary<byte, object> Info { get; set; }

        [DataMember(Code = 84)]
        public string Name { get; set; }

        [DataMember(Code = 120)]
        public short Status { get; set; }

        [DataMember(Code = 225)]
        public long UserId { get; set; }
    }

    public static class FriendRelationDTOExt
    {
        public static FriendDTO GetFriendInfo(this FriendRelationDTO dto)
        {
            return dto.Info.ToDTO<FriendDTO>();
        }
    }
}

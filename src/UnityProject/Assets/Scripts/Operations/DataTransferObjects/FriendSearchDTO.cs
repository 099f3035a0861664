/*
 * One friend search result: a user id and a name, both set only by the constructor, with codes 225
 * and 84 as in FriendRelationDTO.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FriendSearchDTO : BaseDTO
    {
        public FriendSearchDTO()
        {
        }

        public FriendSearchDTO(long userId, string name)
        {
            UserId = userId;
            Name = name;
        }

        [DataMember(Code = 84)]
        public string Name { get; private set; }

        [DataMember(Code = 225)]
        public long UserId { get; private set; }
    }
}

/*
 * Counts the members of one type, both values as bytes. Unlike the other DTOs here it has no
 * parameterless constructor, so it is always built with both values.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class GymMemberDTO : BaseDTO
    {
        public GymMemberDTO(byte typeId, byte count)
        {
            TypeId = typeId;
            Count = count;
        }


        [DataMember(Code = 70)]
        public byte Count { get; private set; }

        [DataMember(Code = 71)]
        public byte TypeId { get; private set; }
    }
}

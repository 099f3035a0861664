/*
 * A talent as a short talent id, a byte slot and an active flag, all with public setters;
 * FighterTalentDTO extends it with the owning fighter's id.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class TalentDTO : BaseDTO
    {
        public TalentDTO()
        {
        }

        public TalentDTO(short talentId, byte talentSlot, bool active)
        {
            TalentId = talentId;
            TalentSlot = talentSlot;
            Active = active;
        }
        [DataMember(Code = 90)]
        public bool Active { get; set; }

        [DataMember(Code = 88)]
        public short TalentId { get; set; }

        [DataMember(Code = 89)]
        public byte TalentSlot { get; set; }
    }
}

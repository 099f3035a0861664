/*
 * A storage tactic id with a byte priority, both with public setters; FighterTacticDTO adds the
 * owning fighter's id on top.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class TacticDTO : BaseDTO
    {
        public TacticDTO()
        {
        }

        public TacticDTO(byte storageTacticId, byte priority)
        {
            StorageTacticId = storageTacticId;
            Priority = priority;
        }

        [DataMember(Code = 32)]
        public byte Priority { get; set; }

        [DataMember(Code = 33)]
        public byte StorageTacticId { get; set; }
    }
}

/*
 * A talent entry tagged with its fighter: the talent id, slot and active flag go to TalentDTO, and
 * FighterId uses code 142.
 */
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterTalentDTO : TalentDTO
    {
        public FighterTalentDTO()
        {
        }

        public FighterTalentDTO(short talentId, byte talentSlot, bool active, long fighterId) : base(talentId, talentSlot, active)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142)]
        public long FighterId { get; set; }
    }
}

/*
 * Adds the owning fighter's id to a skill entry, using code 142 as the other fighter DTOs do;
 * FighterId is set only by the constructor.
 */
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterSkillFullDTO : FighterSkillDTO
    {
        public FighterSkillFullDTO()
        {
        }

        public FighterSkillFullDTO(byte skillId, int skillPoints, long fighterId) : base(skillId, skillPoints)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142)]
        public long FighterId { get; private set; }
    }
}

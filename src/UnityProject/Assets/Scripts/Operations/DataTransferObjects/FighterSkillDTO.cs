/*
 * Pairs a skill id with its skill points, both with public setters; FighterSkillFullDTO extends it
 * with a fighter id.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterSkillDTO : BaseDTO
    {
        public FighterSkillDTO()
        {
        }

        public FighterSkillDTO(byte skillId, int skillPoints)
        {
            SkillId = skillId;
            SkillPoints = skillPoints;
        }

        [DataMember(Code = 109)]
        public byte SkillId { get; set; }

        [DataMember(Code = 108)]
        public int SkillPoints { get; set; }
    }
}

/*
 * Asks to recruit a fighter with a chosen skill spread, packing each FighterSkillDTO into a
 * dictionary from skill id to points. FighterRecruitManuallyRequestExt unpacks it.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class FighterRecruitManuallyRequest : BaseRequest
	{
        public FighterRecruitManuallyRequest()
        {
        }

        public FighterRecruitManuallyRequest(long fighterId, FighterSkillDTO[] fighterSkills)
        {
            FighterId = fighterId;
            Skills = new System.Collections.Generic.Dictionary<byte, object>(fighterSkills.Length);
            
            foreach (var skill in fighterSkills)
            {
                // Dictionary.Add throws on a repeated SkillId, so each skill may appear once;
                // values go in as objects and GetSkills unboxes them as int. For example, skills
                // (3, 10) and (5, 7) give Skills {3: 10, 5: 7}.
                Skills.Add(skill.SkillId,skill.SkillPoints);
            }
        }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = 151, IsOptional = false)]
        public System.Collections.Generic.Dictionary<byte, object> Skills { get; set; }
    }
}

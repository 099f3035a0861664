/*
 * Rebuilds FighterSkillDTO objects from a request's Skills dictionary, one per entry and in the
 * dictionary's enumeration order, with each value unboxed as int.
 */
using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FighterRecruitManuallyRequestExt
	{
        public static FighterSkillDTO[] GetSkills(this FighterRecruitManuallyRequest request)
        {
            var skillDtos = new FighterSkillDTO[request.Skills.Count];
            var idx = 0;  
            foreach (var skill in request.Skills)
            {
                // Unboxing with (int) throws InvalidCastException if a value was stored as any
                // other type.
                skillDtos[idx++] = new FighterSkillDTO(skill.Key, (int) skill.Value);
            }
            return skillDtos;
        }
    }

}

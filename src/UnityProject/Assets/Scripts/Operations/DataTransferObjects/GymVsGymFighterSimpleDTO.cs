/*
 * A FighterSimpleDTO with an added optional IsDefeated flag. The constructor forwards the fighter
 * fields to the base constructor and passes null for the two base parameters that follow skills.
 */
using System.Collections.Generic;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class GymVsGymFighterSimpleDTO : FighterSimpleDTO
    {
        public GymVsGymFighterSimpleDTO()
        {
        }

        public GymVsGymFighterSimpleDTO(long id, long? userId, string association, bool isRecruited, FighterInfoDTO fighterInfo, IEnumerable<FighterStatisticsSimpleDTO> records, int skills, bool isDefeated, bool gvgFighter) : base(id, userId, association, isRecruited, fighterInfo, records, skills, null, null, gvgFighter)
        {
            IsDefeated = isDefeated;
        }

        [DataMember(Code = 24, IsOptional = true)]
        public bool IsDefeated { get; private set; }
    }
}

/*
 * Counts the successes and failures of one fighter with one skill, for one Type byte and one
 * defended flag. Every member has a public setter and a required DataMember, so all six values are
 * always sent together.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterMoveStatisticDTO : BaseDTO
    {
        public FighterMoveStatisticDTO()
        {

        }

        public FighterMoveStatisticDTO (
            long fighterId,
            byte type,
            byte storageSkillId,
            int successes,
            int failures,
            bool isDefended
            )
        {
            FighterId = fighterId;
            Type = type;
            // The storageSkillId argument is stored as SkillId under code 109.
            SkillId = storageSkillId;
            Successes = successes;
            Failures = failures;
            IsDefended = isDefended;
        }


        [DataMember(Code = 19, IsOptional = false)]
        public int Failures { get; set; }

        [DataMember(Code = 142, IsOptional = false)]
        public long FighterId { get; set; }

        [DataMember(Code = 109, IsOptional = false)]
        public byte SkillId { get; set; }

        [DataMember(Code = 20, IsOptional = false)]
        public int Successes { get; set; }

        [DataMember(Code = 120, IsOptional = false)]
        public byte Type { get; set; }

        [DataMember(Code = 24, IsOptional = false)]
        public bool IsDefended { get; set; }
    }
}

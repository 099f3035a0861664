/*
 * A tactic entry tagged with its fighter: the storage tactic id and priority go to TacticDTO, and
 * FighterId has a public setter.
 */
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterTacticDTO : TacticDTO
    {
        public FighterTacticDTO()
        {
        }

        public FighterTacticDTO(long fighterId, byte storageTacticId, byte priority) : base(storageTacticId, priority)
        {
            FighterId = fighterId;
        }

        [DataMember(Code = 142)]
        public long FighterId { get; set; }
    }
}

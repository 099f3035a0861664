/*
 * Marks a fighter as resting with an int FinishedAt value. Both fields are set only by the
 * constructor, FinishedAt is flagged optional, and FighterId uses the shared code 142.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class RestingFighterDTO : BaseDTO
    {
        public RestingFighterDTO()
        {
        }

        public RestingFighterDTO(long fighterId, int finishedAt)
        {
            FighterId = fighterId;
            FinishedAt = finishedAt;
        }

        [DataMember(Code = 142)]
        public long FighterId { get; private set; }

        [DataMember(Code = 23, IsOptional = true)]
        public int FinishedAt { get; private set; }
    }
}

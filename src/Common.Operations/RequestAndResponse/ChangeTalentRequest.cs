/*
 * Turns one talent slot of a fighter on or off. FighterId picks the fighter, Slot picks the slot
 * and Active gives the new state; all three are required and have private setters.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class ChangeTalentRequest : BaseRequest
    {
        public ChangeTalentRequest() : base() { }

        /// <summary>
        /// The parameterless constructor leaves all three at false or 0.
        /// </summary>
        public ChangeTalentRequest(long fighterId, byte slot, bool active) : base() {
            FighterId = fighterId;
            Slot = slot;
            Active = active;
        }

        [DataMember(Code = (byte)90, IsOptional = false)]
        public bool Active { get; private set; }

        [DataMember(Code = (byte)142, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = (byte)89, IsOptional = false)]
        public byte Slot { get; private set; }
    }
}

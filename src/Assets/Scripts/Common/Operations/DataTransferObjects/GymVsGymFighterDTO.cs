/*
 * Packages one fighter's entry in a gym-versus-gym challenge: the challenge id, the fighter
 * flattened into a byte-keyed dictionary, and its position as a byte. The setters are private, so
 * the three-argument constructor is the only place in this class that sets them.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;
using System;
using Obravel.Extentions;



namespace Common.Operations.DataTransferObjects
{
    public class GymVsGymFighterDTO: BaseDTO
    {
        public GymVsGymFighterDTO()
        {
            
        }

        public GymVsGymFighterDTO(
        long challengeId, GymVsGymFighterDTO fighter, byte order
        )
        {
            ChallengeId = challengeId;
            // The fighter is stored as the Dictionary<byte, object> returned by ToDictionary, not
            // as the DTO itself, so anyone reading Fighter gets keyed values rather than typed
            // properties.
            Fighter = fighter.ToDictionary();
            Order = order;
        }


        [DataMember(Code = (Byte)29, IsOptional = false)]
        public long ChallengeId { get; private set; }

        [DataMember(Code = (Byte)28, IsOptional = false)]
        public Dictionary<byte, object>  Fighter { get; private set; }

        [DataMember(Code = (Byte)118, IsOptional = false)]
        public byte Order { get; private set; }
    }
}

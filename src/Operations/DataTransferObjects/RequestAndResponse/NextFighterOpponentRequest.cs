/*
 * Request carrying a required Dificulty byte and a required fighter id, both fixed at construction
 * by private setters. The default constructor leaves both at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;


namespace Common.Operations.RequestAndResponse
{
    public class NextFighterOpponentRequest : BaseRequest
    {
        public NextFighterOpponentRequest()
        {
        }

        public NextFighterOpponentRequest(Byte dificulty, Int64 fighterId)
          : base()
        {
            Dificulty = dificulty;
            FighterId = fighterId;
        }

        [DataMember(IsOptional = false, Code = (Byte)DataMemberCodes.Dificulty)]
        public Byte Dificulty { get; private set; }

        [DataMember(IsOptional = false, Code = (Byte)DataMemberCodes.FighterId)]
        public Int64 FighterId { get; private set; }
    }
}

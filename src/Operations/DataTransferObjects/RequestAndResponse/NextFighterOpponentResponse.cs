/*
 * Response carrying one fighter, which the constructor flattens into a byte-keyed dictionary
 * stored as FightOpponent. NextFighterOpponentResponseExt rebuilds the FighterSimpleDTO from it.
 */
using System;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
  public class NextFighterOpponentResponse : BaseResponse
  {
    public NextFighterOpponentResponse()
    {
    }

    public NextFighterOpponentResponse(FighterSimpleDTO fight)
    {
      FightOpponent = fight.ToDictionary();
    }

    /// <summary>
    /// This member is sent under the DataMemberCodes.Item code, not a fighter-specific one.
    /// </summary>
    [DataMember(IsOptional = false, Code = (Byte)DataMemberCodes.Item)]
    public System.Collections.Generic.Dictionary<Byte, Object> FightOpponent { get; private set; }
  }
}

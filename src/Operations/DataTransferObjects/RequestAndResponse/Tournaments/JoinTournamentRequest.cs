/*
 * Request carrying an array of fighter ids and a tournament type byte, both required. It has no
 * parameterless constructor.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class JoinTournamentRequest : BaseRequest
  {
    public JoinTournamentRequest(IEnumerable<Int64> fighterIds, Byte tournamentType)
      : base()
    {
      // ToArray copies the sequence, so later changes to the source do not reach the request. A
      // null sequence makes ToArray throw ArgumentNullException.
      FighterIds = fighterIds.ToArray<Int64>();
      TournamentType = tournamentType;
    }

    [DataMember(Code = (Byte)DataMemberCodes.FighterIds, IsOptional = false)]
    public Int64[] FighterIds { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentType, IsOptional = false)]
    public Byte TournamentType { get; set; }
  }
}

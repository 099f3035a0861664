/*
 * Request carrying a required withdrawal mode plus two optional values: a set of fighter ids and a
 * tournament id. Both optional values default to null.
 */
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class LeaveTournamentRequest : BaseRequest
  {
    public LeaveTournamentRequest(
      TournamentWithdrawalMode withdrawalMode
      , IEnumerable<Int64> fighterIds = null
      , Int64? tournamentId = null
      )
      : base()
    {
      // Without fighter ids the array stays null. When ids are given, ToArray copies them, so
      // later changes to the source are not seen.
      if (fighterIds != null)
      {
        FighterIds = fighterIds.ToArray<Int64>();
      }
      TournamentId = tournamentId;
      // The enum is stored as its Byte value, so only modes whose numeric value fits in a byte
      // keep that value after the cast.
      TournamentWithdrawalMode = (Byte)withdrawalMode;
    }

    [DataMember(Code = (Byte)DataMemberCodes.FighterIds, IsOptional = true)]
    public Int64[] FighterIds { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentId, IsOptional = true)]
    public Int64? TournamentId { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentWithdrawalMode, IsOptional = false)]
    public Byte TournamentWithdrawalMode { get; set; }
  }
}

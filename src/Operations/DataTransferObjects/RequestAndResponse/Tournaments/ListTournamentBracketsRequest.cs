/*
 * Request carrying three optional nullable values: a bracket id, a tournament id and a tournament
 * state byte. Every constructor parameter defaults to null, so a caller may pass any combination
 * and any value left out stays null. It has no parameterless constructor.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class ListTournamentBracketsRequest : BaseRequest
  {
    public ListTournamentBracketsRequest(
      Int64? bracketId = null
      , Int64? tournamentId = null
      , Byte? tournamentState = null
      )
      : base()
    {
      BracketId = bracketId;
      TournamentId = tournamentId;
      TournamentState = tournamentState;
    }

    [DataMember(Code = (Byte)DataMemberCodes.BracketId, IsOptional = true)]
    public Int64? BracketId { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentId, IsOptional = true)]
    public Int64? TournamentId { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentState, IsOptional = true)]
    public Byte? TournamentState { get; set; }
  }
}

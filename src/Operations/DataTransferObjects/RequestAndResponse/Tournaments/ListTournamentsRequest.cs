/*
 * Request carrying three optional nullable values: a tournament id, a tournament type byte and a
 * tournament state byte, all defaulting to null.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class ListTournamentsRequest : BaseRequest
  {
    /// <summary>
    /// The short parameter names type and state map to TournamentType and TournamentState. Named
    /// arguments let a caller set only what it needs; for example, passing only state: 2 leaves the
    /// other two null.
    /// </summary>
    public ListTournamentsRequest(
      Int64? tournamentId = null
      , Byte? type = null
      , Byte? state = null
      )
      : base()
    {
      TournamentId = tournamentId;
      TournamentType = type;
      TournamentState = state;
    }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentId, IsOptional = true)]
    public Int64? TournamentId { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentType, IsOptional = true)]
    public Byte? TournamentType { get; set; }

    [DataMember(Code = (Byte)DataMemberCodes.TournamentState, IsOptional = true)]
    public Byte? TournamentState { get; set; }
  }
}

/*
 * Response carrying one tournament bracket, which the constructor flattens into a byte-keyed
 * dictionary. JoinTournamentResponseExt rebuilds the TournamentBracketDTO, and the default
 * constructor leaves the dictionary null.
 */
using Common.Operations.DataTransferObjects.Tournament;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class JoinTournamentResponse : BaseResponse
  {
    public JoinTournamentResponse()
    {
    }

    public JoinTournamentResponse(TournamentBracketDTO bracket)
    {
      TournamentBracket = bracket.ToDictionary();
    }

    [DataMember(Code = (byte)DataMemberCodes.TournamentBracket, IsOptional = false)]
    public Dictionary<Byte, Object> TournamentBracket { get; private set; }
  }
}

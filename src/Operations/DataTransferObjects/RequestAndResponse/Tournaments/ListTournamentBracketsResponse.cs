/*
 * Response carrying a list of tournament brackets. The constructor flattens each
 * TournamentBracketDTO into a byte-keyed dictionary, ListTournamentBracketsResponseExt rebuilds
 * the DTOs, and the default constructor leaves the list null.
 */
using Common.Operations.DataTransferObjects.Tournament;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;
using System;
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public class ListTournamentBracketsResponse : BaseResponse
  {
    public ListTournamentBracketsResponse()
    {
    }

    public ListTournamentBracketsResponse(IEnumerable<TournamentBracketDTO> brackets)
    {
      TournamentBrackets = brackets.ToDictionaryList<TournamentBracketDTO>();
    }

    [DataMember(Code = (byte)DataMemberCodes.TournamentBrackets, IsOptional = false)]
    public List<Dictionary<Byte, Object>> TournamentBrackets { get; private set; }
  }
}

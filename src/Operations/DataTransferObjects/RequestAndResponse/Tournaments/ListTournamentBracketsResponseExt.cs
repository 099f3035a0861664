/*
 * Adds GetTournamentBrackets, which rebuilds TournamentBracketDTO objects from the response's
 * TournamentBrackets dictionaries through ToDTOEnumerable.
 */
using Obravel.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Tournament;
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public static class ListTournamentBracketsResponseExt
  {
    public static IEnumerable<TournamentBracketDTO> GetTournamentBrackets(this ListTournamentBracketsResponse response)
    {
      return response.TournamentBrackets.ToDTOEnumerable<TournamentBracketDTO>();
    }
  }
}

/*
 * Adds GetBracket, which rebuilds a TournamentBracketDTO from the response's TournamentBracket
 * dictionary through ToDTO.
 */
using Common.Operations.DataTransferObjects.Tournament;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse.Tournaments
{
  public static class JoinTournamentResponseExt
  {
    public static TournamentBracketDTO GetBracket(this JoinTournamentResponse response)
    {
      return response.TournamentBracket.ToDTO<TournamentBracketDTO>();
    }
  }
}

/*
 * Adds GetFightOpponent, which rebuilds a FighterSimpleDTO from the response's FightOpponent
 * dictionary through ToDTO.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
  public static class NextFighterOpponentResponseExt
  {
    public static FighterSimpleDTO GetFightOpponent(this NextFighterOpponentResponse response)
    {
      return response.FightOpponent.ToDTO<FighterSimpleDTO>();
    }
  }
}

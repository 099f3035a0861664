/*
 * Gives any IFightResponse a GetFight method that converts its Fight into a FightDTO.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse.Interfaces
{
    public static class IFightResponseExt
    {
        public static FightDTO GetFight(this IFightResponse response)
        {
          // A null response throws NullReferenceException here, because Fight is read directly
          // with no guard.
          return response.Fight.ToDTO<FightDTO>();
        }
    }
}

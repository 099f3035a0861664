/*
 * Adds GetRestingFighters to RestingFightersResponse, rebuilding RestingFighterDTO objects from
 * the stored dictionaries through ToDTOEnumerable.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public static class GetRestingFightersResponseExt
    {
        public static IEnumerable<RestingFighterDTO> GetRestingFighters(this RestingFightersResponse response)
        {
            return response.RestingFighters.ToDTOEnumerable<RestingFighterDTO>();
        }
    }
}

/*
 * Adds GetFighters to any IFightersResponse, turning its Fighters dictionaries back into
 * FighterSimpleDTO objects through ToDTOEnumerable.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using System.Collections.Generic;

namespace Common.Operations.RequestAndResponse.Interfaces
{
    public static class IFightersResponseExt
    {
        public static IEnumerable<FighterSimpleDTO> GetFighters(this IFightersResponse response)
        {
            return response.Fighters.ToDTOEnumerable<FighterSimpleDTO>();
        }
    }
}

/*
 * Adds GetFighters to RefreshRecruitsResponse, rebuilding FighterSimpleDTO objects from its
 * Fighters dictionaries through ToDTOEnumerable.
 */
using System.Collections.Generic;

using Obravel.Operations.DataTransferObjects;

using Common.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public static class RefreshRecruitsResponseExt
    {
      public static IEnumerable<FighterSimpleDTO> GetFighters(this RefreshRecruitsResponse dto)
      {
        return dto.Fighters.ToDTOEnumerable<FighterSimpleDTO>();
      }
    }

}

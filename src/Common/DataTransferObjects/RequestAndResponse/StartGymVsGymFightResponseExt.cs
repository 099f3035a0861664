/*
 * Adds GetCountableItems to StartGymVsGymFightResponse, rebuilding CountableItemDTO objects from
 * the dictionaries in CountableItems and so reversing the conversion done in that response's
 * constructor.
 */
using System.Collections.Generic;

using Obravel.Operations.DataTransferObjects;

using Common.Operations.RequestAndResponse;
using Common.Operations.DataTransferObjects;


namespace Common.Operations.RequestAndResponse
{
  public static class StartGymVsGymFightResponseExt
  {
    public static IEnumerable< CountableItemDTO> GetCountableItems(this StartGymVsGymFightResponse response)
    {
      return response.CountableItems.ToDTOEnumerable<CountableItemDTO>();
    }
  }

}

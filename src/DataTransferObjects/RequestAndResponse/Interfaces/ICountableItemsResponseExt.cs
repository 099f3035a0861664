/*
 * Extension methods that rebuild CountableItemDTO objects from any ICountableItemsResponse, and
 * pick out those whose BaseItemId falls in an ItemType's id range.
 */
using System.Collections.Generic;

using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Types;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse.Interfaces
{
  public static class ICountableItemsResponseExt
  {
      public static IEnumerable<CountableItemDTO> GetCountableItems(this ICountableItemsResponse response)
      {
          return response.CountableItems.ToDTOEnumerable<CountableItemDTO>();
      }

    /// <summary>
    /// Runs lazily: the range lookup and filtering happen only when the result is enumerated. Both
    /// bounds are inclusive; with From 100 and To 199, ids 100 and 199 pass while 99 and 200 do
    /// not.
    /// </summary>
    public static IEnumerable<CountableItemDTO> GetItemsByType(this ICountableItemsResponse response, ItemType itemType)
      {
        ItemRangeGRSI currencyRange = ItemRangeGSI.Instance.Get(itemType);

        foreach (CountableItemDTO item in ICountableItemsResponseExt.GetCountableItems(response))
          if (item.BaseItemId >= currencyRange.From && item.BaseItemId <= currencyRange.To)
            yield return item;
      }
  }
}

/*
 * Converts the dictionaries held by a FightResponse back into a FightDTO and a sequence of
 * CountableItemDTO objects.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FightResponseExt
	{
		/// <summary>
		/// CountableItems is null when the response was built with a null reward.
		/// </summary>
		public static IEnumerable<CountableItemDTO> GetCountableItems(this FightResponse response)
		{
			return response.CountableItems.ToDTOEnumerable<CountableItemDTO>();
		}

		public static FightDTO GetFight(this FightResponse response)
		{
			return response.Fight.ToDTO<FightDTO>();
		}
	}
}

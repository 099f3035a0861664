/*
 * Reads the fight list of a FightHistoryResponse back as FightHistoryDTO objects, undoing the
 * dictionary conversion that its constructor performs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FightHistoryResponseExt
	{
		public static IEnumerable<FightHistoryDTO> GetFights(this FightHistoryResponse response)
		{
			return response.Fights.ToDTOEnumerable<FightHistoryDTO>();
		}
	}
}

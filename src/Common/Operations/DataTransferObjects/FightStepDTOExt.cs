/*
 * Adds GetStats, which turns a fight step's Stats into FightStepStatsDTO items through
 * ToDTOEnumerable.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class FightStepDTOExt
	{
		public static IEnumerable<FightStepStatsDTO> GetStats(this FightStepDTO dto)
		{
			return dto.Stats.ToDTOEnumerable<FightStepStatsDTO>();
		}
	}
}

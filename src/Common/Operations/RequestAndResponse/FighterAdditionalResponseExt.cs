/*
 * Turns the dictionaries of a FighterAdditionalResponse back into DTOs, either the first fighter
 * or every fighter in order. It also offers plain static helpers that convert raw dictionary lists
 * into result statistic, skill and talent DTOs.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FighterAdditionalResponseExt
	{
		public static FighterAdditionalDTO GetFighter(this FighterAdditionalResponse response)
		{
			// An empty Fighters array gives null instead of an error; otherwise only the first
			// entry is converted.
			return (response.Fighters.Length > 0) ? response.Fighters[0].ToDTO<FighterAdditionalDTO>() : null;
		}

		public static IList<FighterAdditionalDTO> GetFighters(this FighterAdditionalResponse response)
		{
			// Capacity is set to the array length, so the list does not grow while it is being
			// filled.
			var list = new List<FighterAdditionalDTO>(response.Fighters.Length);
			foreach (var item in response.Fighters)
			{
				list.Add(item.ToDTO<FighterAdditionalDTO>());
			}
			return list;
		}

		static private int _KOWins;
		static private int _PointsWins;
		static private int _SubmissionWins;

		public static IEnumerable<FighterResultStatisticDTO> GetFighterResultStatistic(List<Dictionary<byte, object>> fighterResultStatistics)
		{
			return fighterResultStatistics.ToDTOEnumerable<FighterResultStatisticDTO>();
		}

		public static IEnumerable<FighterSkillDTO> GetFighterSkills(List<Dictionary<byte, object>> fighterSkills)
		{
			return fighterSkills.ToDTOEnumerable<FighterSkillDTO>();
		}

		public static IEnumerable<TalentDTO> GetFighterTalents(List<Dictionary<byte, object>> fighterTalents)
		{
			return fighterTalents.ToDTOEnumerable<TalentDTO>();
		}
    }
}

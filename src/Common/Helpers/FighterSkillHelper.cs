/*
 * Maps fighter skill points to levels using the skill point thresholds in the FighterLevelGSI
 * grid, and reads the total for manual recruits from config.
 */
using Common.Models.StorageModels.GridStorageItems;
using System.Collections.Generic;
using System.Linq;
using Obravel.Storage;

namespace Common.Helpers
{
	public static class FighterSkillHelper
	{
		public static int TotalSkillPointsForRecruitManually
		{
			get { return (int)ConfigHelper.Get(Enums.ConfigTypes.total_skill_point_for_figter_recruit_manually); }
		}

		public static bool CanSetManually(byte storageGymTypeTier)
		{
			return storageGymTypeTier <= 3;
		}

		public static byte GetAverageFighterLevel(IList<int> skillpoints)
		{
			var levels = Storage.GetGrid<FighterLevelGSI>().Values.Values;
			int levelSum = 0;
			int minSkillPoint = levels.Min(gsi => gsi.SkillPoints);
			foreach (var sp in skillpoints)
			{
				if (sp >= minSkillPoint)
				{
					// Each entry adds the highest level whose threshold is at or below its points.
					// Entries below the lowest threshold add nothing but still count in the
					// divisor.
					levelSum += levels.Where(gsi => gsi.SkillPoints <= sp).DefaultIfEmpty().Max(gsi => gsi.Level);
				}
			}
			return (byte)(levelSum / skillpoints.Count);
		}

		public static byte GetFighterLevel(int skillpoints, Dictionary<byte, int> levelCaps = null)
		{
			if (levelCaps == null) { levelCaps = Storage.GetGrid<FighterLevelGSI>().Values.ToDictionary(level => level.Value.Level, level => level.Value.SkillPoints); }
			// With caps {1:0, 2:500}, 600 points gives 1 + 2 = 3. If no cap is reached,
			// DefaultIfEmpty yields 0, so the result is 1.
			return (byte)(1 + levelCaps.Where(sp => sp.Value <= skillpoints).Select(sp => sp.Key).DefaultIfEmpty().Max());
		}
	}
}

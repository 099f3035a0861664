/*
 * Gives the maximum progress value for a reward type: 8 for weekly gym attendance, 255 for clan
 * chests, and 1 for any other type.
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using Obravel.Logger;
using Obravel.Storage;

namespace Common.Helpers
{
	public static class RewardHelper
	{
		public static byte GetMaximumProgressForType(RewardType rewardType)
		{
			switch (rewardType)
			{
				case RewardType.GymWeeklyAttendance: return 8;
				case RewardType.ClanChest: return byte.MaxValue;
			}
			return 1;
		}
	}
}

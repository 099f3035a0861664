/*
 * Turns stored campaign reward bytes into an id-to-count map and builds per-fighter campaign
 * rewards.
 */
using Common.ByteParser;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser;

namespace Common.Helpers
{
	public static class CampaignHelper
	{
		public static Dictionary<short, int> ReadRewardData(byte[] reward)
		{
			// Null or empty input yields an empty map and never reaches the reader.
			if (reward == null || reward.Length == 0)
			{
				return new Dictionary<short, int>();
			}

			Dictionary<short, int> rewardsData;
			using (var reader = new BinaryReader(new MemoryStream(reward)))
			{
				rewardsData = CustomLibrary.DictionaryShortInt.ReadData(reader);
			}
			return rewardsData;
		}

		public static ItemIdCount[] Reward(int campaignFighterOrderNumber)
		{
			// Order 2 gives a count of 6000 for item 1000 and 2000 for item 1002.
			return new ItemIdCount[] { new ItemIdCount(1000, 3000 * campaignFighterOrderNumber), new ItemIdCount(1002, 1000 * campaignFighterOrderNumber) };
		}
	}
}

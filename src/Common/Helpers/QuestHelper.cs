/*
 * Looks up a quest in the plain quest grid first and then the item quest grid, and lists the ids
 * from both grids.
 */
using Common.Models.StorageModels.GridStorageItems;
using System.Collections.Generic;
using System.Linq;

namespace Common.Helpers
{
	public static class QuestHelper
	{
		public static IQuest GetGrid(short storageQuestId)
		{
			var quest = Obravel.Storage.Storage.GetGrid<QuestGSI>();
			if (quest.Keys.Contains(storageQuestId))
			{
				return quest.Get(storageQuestId);
			}

			var itemQuest = Obravel.Storage.Storage.GetGrid<QuestItemsGSI>();
			if (itemQuest.Keys.Contains(storageQuestId))
			{
				return itemQuest.Get(storageQuestId);
			}
			// An id in neither grid yields null.
			return null;
		}

		public static IEnumerable<short> QuestIds()
		{
			var gridQuests = Obravel.Storage.Storage.GetGrid<QuestGSI>().Keys;
			var itemQuests = Obravel.Storage.Storage.GetGrid<QuestItemsGSI>().Keys;
			// Union drops ids present in both grids and is evaluated lazily.
			return gridQuests.Union(itemQuests);
		}
	}
}

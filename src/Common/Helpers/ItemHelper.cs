/*
 * Classifies item ids by the id ranges in ItemRangeGSI, and fetches currency or regenerating item
 * rows from storage through one generic lookup keyed by BaseItemSK.
 */
using Common.Models.StorageModels.GridStorageItems;
using Common.Models.StorageModels.GridStorageItems.BaseItems;
using Common.Types;
using System;
using Obravel.Logger;
using Obravel.Storage;

namespace Common.Helpers
{
	public static class ItemHelper
	{
		public static CurrencyItemGRSI GetCurrencySI(short itemId)
		{
			return GetBaseItemSI<CurrencyItemGRSI>(StorageKeyType.CurrencyItems, itemId);
		}

		public static ItemType GetItemType(short id)
		{
			// Types are tried in ascending enum value order, so if ranges overlap the first match
			// wins. Both bounds are inclusive.
			foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
			{
				var itemRange = Storage.GetGrid<ItemRangeGSI>().Get(type);
				if (id >= itemRange.From && id <= itemRange.To)
					return type;
			}
			Log.e("[ItemHelper] Can't find itemId {0} in range", id);
			// An id outside every range is logged and reported as Currency.
			return ItemType.Currency;
		}

		public static RegeneratingItemGRSI GetRegenSI(short itemId)
		{
			return GetBaseItemSI<RegeneratingItemGRSI>(StorageKeyType.RegeneratingItems, itemId);
		}

		public static bool IsItemType(short id, ItemType type)
		{
			ItemRangeGRSI itemRange = Storage.GetGrid<ItemRangeGSI>().Get(type);
			return id >= itemRange.From && id <= itemRange.To;
		}

		private static T GetBaseItemSI<T>(StorageKeyType type, short itemId) where T : GridRowStorageItem
		{
			return Storage.Get<T>(new BaseItemSK(type, itemId), null);
		}
	}
}

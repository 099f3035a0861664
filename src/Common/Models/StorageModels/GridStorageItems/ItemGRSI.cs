/*
 * Item row with eleven columns: tier, localized display name and description, space, a price list,
 * popularity generation and limit, a category id, training time reduction, a file version and
 * linked training-type ids. SellPrice derives a sale price from the price list using the sell
 * settings stored on ItemGSI. The ItemGRSIExt.Regenerate extension computes popularity accrued
 * since a timestamp, capped at PopularityLimit.
 */
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using System;
using System.Collections.Generic;
using Obravel.Common;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class ItemGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Tier", Index = 0)]
        public byte Tier { get { return Get<byte>(0); } }

        [Data(Desc = "DisplayName", Index = 1)]
        public Dictionary<string, string> DisplayNameTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 2)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Space", Index = 3)]
        public byte Space { get { return Get<byte>(3); } }
        [Data(Desc = "Price", Index = 4)]
        public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(4); } }

        [Data(Desc = "GeneratePopularity", Index = 5)]
        public int GeneratePopularity { get { return Get<int>(5); } }

        [Data(Desc = "PopularityLimit", Index = 6)]
        public int PopularityLimit { get { return Get<int>(6); } }

        /// <summary>
        /// Byte key of an ItemCategorieGSI row; RelatedGrid names that grid's Name member.
        /// </summary>
        [Data(Desc = "ItemCategoryId", Index = 7)]
        [RelatedGrid(typeof(ItemCategorieGSI), "Name")]
        public byte ItemCategoryId { get { return Get<byte>(7); } }

        [Data(Desc = "TrainingTimeReduce", Index = 8)]
        public byte TrainingTimeReduce { get { return Get<byte>(8); } }

        [Data(Desc = "FileVersion", Index = 9)]
        public byte FileVersion { get { return Get<byte>(9); } }

        /// <summary>
        /// Array of TrainingTypeGSI keys; RelatedGrid names that grid's Name member.
        /// </summary>
        [Data(Desc = "TrainingTypeIds", Index = 10)]
        [RelatedGrid(typeof(TrainingTypeGSI), "Name")]
        public byte[] TrainingTypeIds { get { return Get<byte[]>(10); } }

        #endregion
        #region Shortcuts

        public string DisplayName { get { return GetLocalized(1); } }
        public string Desciption { get { return GetLocalized(2); } }

        #endregion

        #region Methods

        /// <summary>
        /// Looks up ItemGSI's SellCurrencyId and returns the first Price entry in that currency,
        /// with its count scaled by SellPercent/100 and raised to at least 1. For example, a price
        /// of 250 at 40 percent gives 250*40/100 = 100. If no entry uses the sell currency, the
        /// result is one unit of that currency.
        /// </summary>
        public Common.Types.ItemIdCount SellPrice {
            get {
                ItemGSI gsi = Storage.GetGrid<ItemGSI>();
                short cId = gsi.SellCurrencyId;
                foreach (ItemIdCount es in Price) {
                    if (es.ItemId == cId) {
                        return new ItemIdCount(es.ItemId, Math.Max(1, es.Count * gsi.SellPercent/100));
                    }
                }
                return new ItemIdCount(cId, 1);
            }
        }
        #endregion
    }
    
    public static class ItemGRSIExt {
        /// <summary>
        /// Divides the elapsed value CustomDate.Now - regeneratedAt by 3600, multiplies by
        /// GeneratePopularity, truncates and caps at PopularityLimit. For example, 7200 elapsed
        /// with GeneratePopularity 5 gives 2*5 = 10, then min(10, limit). A regeneratedAt later
        /// than now yields a negative result, which the cap does not raise.
        /// </summary>
        public static int Regenerate(this ItemGRSI grsi, int regeneratedAt) {
            return Math.Min((int)((CustomDate.Now - regeneratedAt)/3600f * grsi.GeneratePopularity), grsi.PopularityLimit);
        }
    }
}

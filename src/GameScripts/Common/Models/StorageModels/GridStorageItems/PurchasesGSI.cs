/*
 * Defines the purchases grid, byte-keyed and static under grid key 148. A row gives a localized
 * display name at column 0, a price string, an in-app id string, and at column 3 an array of
 * ItemIdCount resources. DisplayNameTranslate only returns a new empty dictionary.
 */
using Common.Types;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class PurchasesGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "DisplayName")]
        public Dictionary<string, string> DisplayNameTranslate { get { return new Dictionary<string, string>(); } }

        public string DisplayName { get { return GetLocalized(0); } }

        [Data(Index = 1, Desc = "PriceStr")]
        public string PriceStr { get { return Get<string>(1); } }

        [Data(Index = 2, Desc = "InAppId")]
        public string InAppId { get { return Get<string>(2); } }

        [Data(Index = 3, Desc = "Resources")]
        public ItemIdCount[] Resources { get { return Get<ItemIdCount[]>(3); } }
    }

    public class PurchasesGSI : ByteStaticGSI<PurchasesGRSI>
    {
        public override byte GridKey
        {
            get { return 148; }
        }
    }
}

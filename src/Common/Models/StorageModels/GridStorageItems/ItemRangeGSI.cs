/*
 * Read-only static grid of item ranges keyed by the ItemType enum, with grid key 101. Its static
 * Instance accessor fetches the grid from Storage on every call.
 */
using Obravel.Storage;
using Common.Enums;
using System;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = true)]
    public class ItemRangeGSI : EnumKeyGSI<ItemType, ItemRangeGRSI> {
        #region Instance

        public static ItemRangeGSI Instance {
            get { return Storage.GetGrid<ItemRangeGSI>(); }
        }

        #endregion
        #region Ovverides

        public override byte GridKey { get { return 101; } }

        /// <summary>
        /// Keys are stored as one byte. Parse(string) goes through Enum.Parse, so it accepts
        /// ItemType member names or numeric text and throws on anything else. Parse(long) narrows
        /// to byte before the enum cast.
        /// </summary>
        protected override byte[] Parse(ItemType innerKey) { return new byte[] { (byte)innerKey }; }
        protected override ItemType Parse(string innerKey) { return (ItemType)Enum.Parse(typeof(ItemType), innerKey); }
        protected override ItemType Parse(long innerKey) { return (ItemType)(byte)innerKey; }

        #endregion
    }
}

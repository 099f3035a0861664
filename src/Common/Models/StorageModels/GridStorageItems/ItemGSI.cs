/*
 * Static item grid keyed by short, not read-only, with grid key 121. Besides its rows it exposes
 * two grid-level settings, read by index, that ItemGRSI.SellPrice combines with each item's price
 * list.
 */
using Common.Enums;
using Common.Types;
using System;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class ItemGSI : ShortStaticGSI<ItemGRSI> {
        #region CtorOverrides

        public override byte GridKey { get { return 121; } }

        #endregion

        #region Data
        /// <summary>
        /// Read as a byte, so the percentage ranges from 0 to 255.
        /// </summary>
        [Data(Desc = "Sell percen", Index = 1)]
        public byte SellPercent => Get<byte>(1);

        [Data(Desc = "Sell currency id", Index = 2)]
        public short SellCurrencyId => Get<short>(2);
        #endregion
    }
}

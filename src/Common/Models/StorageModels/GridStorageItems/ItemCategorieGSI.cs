/*
 * Static grid of item-category rows keyed by byte, not read-only, with grid key 120.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class ItemCategorieGSI : ByteStaticGSI<ItemCategorieGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 120; } }

        #endregion
    }
}

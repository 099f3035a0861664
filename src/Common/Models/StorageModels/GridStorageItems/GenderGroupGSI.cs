/*
 * Declares a writable static table whose rows are GenderGroupGRSI, identified by a fixed byte grid
 * key.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class GenderGroupGSI : ByteStaticGSI<GenderGroupGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 119; } }

        #endregion
    }
}

/*
 * Static ethnicity grid keyed by byte, not read-only, with grid key 108.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class EthnicityGSI : ByteStaticGSI<EthnicityGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 108; } }

        #endregion
    }
}

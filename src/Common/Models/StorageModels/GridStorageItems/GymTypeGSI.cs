/*
 * Static gym-type grid keyed by byte, not read-only, with grid key 105.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class GymTypeGSI : ByteStaticGSI<GymTypeGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 105; } }

        #endregion
    }
}

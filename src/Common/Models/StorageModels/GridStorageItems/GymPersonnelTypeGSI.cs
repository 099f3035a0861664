/*
 * Static gym-personnel-type grid keyed by byte, not read-only, with grid key 117.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class GymPersonnelTypeGSI : ByteStaticGSI<GymPersonnelTypeGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 117; } }

        #endregion
    }
}

/*
 * Static location grid keyed by byte, not read-only, with grid key 144, looked up by GymTypeGRSI.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class LocationGSI : ByteStaticGSI<LocationGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 144; } }

        #endregion
    }
}

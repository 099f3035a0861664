/*
 * Static guest-coach grid keyed by byte, not read-only, with grid key 118.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class GuestCoachGSI : ByteStaticGSI<GuestCoachGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 118; } }

        #endregion
    }
}

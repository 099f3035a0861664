/*
 * Static fighter-statistic grid keyed by byte, not read-only, with grid key 99.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class FighterStatisticGSI : ByteStaticGSI<FighterStatisticGRSI> {
        #region Instance

        /// <summary>
        /// Calls Storage.GetGrid on every access; this class keeps no reference of its own.
        /// </summary>
        public static FighterStatisticGSI Instance { get { return Storage.GetGrid<FighterStatisticGSI>(); } }

        #endregion
        #region Ovverides

        public override byte GridKey { get { return 99; } }

        #endregion
    }
}

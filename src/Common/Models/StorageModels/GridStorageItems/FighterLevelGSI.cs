/*
 * Static fighter-level grid keyed by byte, not read-only, with grid key 156.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class FighterLevelGSI : ByteStaticGSI<FighterLevelGRSI> {
        public override byte GridKey { get { return 156; } }
    }
}

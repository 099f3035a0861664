/*
 * Static discipline grid keyed by byte, not read-only, with grid key 115.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class DisciplineGSI : ByteStaticGSI<DisciplineGRSI> {
        public override byte GridKey { get { return 115; } }
    }
}

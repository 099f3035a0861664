/*
 * Static help-topics grid keyed by byte, not read-only, with grid key 158.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class HelpTopicsGSI : ByteStaticGSI<HelpTopicsGRSI> {
        public override byte GridKey { get { return 158; } }
    }
}

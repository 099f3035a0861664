/*
 * Static help-element grid keyed by byte, not read-only, with grid key 160.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class HelpElementsGSI : ByteStaticGSI<HelpElementsGRSI> {
        public override byte GridKey { get { return 160; } }
    }
}

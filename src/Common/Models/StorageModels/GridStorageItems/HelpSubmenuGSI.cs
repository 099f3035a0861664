/*
 * Static help-submenu grid keyed by byte, not read-only, with grid key 159.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class HelpSubmenuGSI : ByteStaticGSI<HelpSubmenuGRSI> {
        public override byte GridKey { get { return 159; } }
    }
}

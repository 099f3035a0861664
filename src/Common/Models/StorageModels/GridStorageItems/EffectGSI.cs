/*
 * Static effect grid keyed by byte, not read-only, with grid key 116.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class EffectGSI : ByteStaticGSI<EffectGRSI> {
        public override byte GridKey { get { return 116; } }
    }
}

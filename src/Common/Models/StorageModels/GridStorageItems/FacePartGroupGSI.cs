/*
 * Static grid of FacePartGroupGRSI rows keyed by byte, not read-only, with grid key 122.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class FacePartGroupGSI : ByteStaticGSI<FacePartGroupGRSI> {
        public override byte GridKey { get { return 122; } }
    }
}

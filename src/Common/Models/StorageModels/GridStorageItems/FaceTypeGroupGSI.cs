/*
 * Static grid of face-type-group rows keyed by byte, not read-only, with grid key 123.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class FaceTypeGroupGSI : ByteStaticGSI<FaceTypeGroupGRSI> {
        public override byte GridKey { get { return 123; } }
    }
}

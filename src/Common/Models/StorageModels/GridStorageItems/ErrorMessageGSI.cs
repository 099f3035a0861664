/*
 * Read-only dynamic grid of error messages keyed by short, with grid key 154.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [DynamicTable(ReadOnly = true)]
    public class ErrorMessageGSI : DynamicGSI<short, ErrorMessageGRSI> {
        public override byte GridKey { get { return 154; } }

        /// <summary>
        /// Stores the key as two bytes, low byte first; for example 300 (0x012C) becomes {0x2C,
        /// 0x01}.
        /// </summary>
        protected override byte[] Parse(short innerKey) { return new byte[2] { (byte)innerKey, (byte)(innerKey >> 8) }; }
        protected override short Parse(string innerKey) { return short.Parse(innerKey); }
        protected override short Parse(long innerKey) { return (short)innerKey; }
    }
}

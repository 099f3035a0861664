/*
 * Grid of WeightClassGRSI rows keyed by byte through ByteStaticGSI; the only override, GridKey,
 * returns the constant 147.
 */
using Obravel.Storage;

// Generated - DO NOT CHANGE

namespace Common.Models.StorageModels.GridStorageItems
{
    public class WeightClassGSI : ByteStaticGSI<WeightClassGRSI>
    {
        public WeightClassGSI() {}
        public override byte GridKey
        {
            get
            {
                return 147;
            }
        }
    }
}

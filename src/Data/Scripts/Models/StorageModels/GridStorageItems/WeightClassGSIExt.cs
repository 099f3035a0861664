using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    /// <summary>
    /// Maps a weight to the weight class whose MaxWeight is the smallest value still at or above
    /// that weight.
    /// </summary>
    public static class WeightClassGSIExt
    {
        public static WeightClassGRSI GetWeightClass(this WeightClassGSI gsi, byte weight)
        {
            return gsi.GetWeightClassPair(weight).Value;
        }

        public static byte GetWeightClassId(this WeightClassGSI gsi, byte weight)
        {
            return gsi.GetWeightClassPair(weight).Key;
        }

        public static KeyValuePair<byte, WeightClassGRSI> GetWeightClassPair(this WeightClassGSI gsi, byte weight)
        {
            // A default pair (Key 0, Value null) stands for "no match yet" and is what gets
            // returned if no row fits.
            var result = new KeyValuePair<byte, WeightClassGRSI>();

            foreach (var pair in gsi.Values)
            {
                // For example, with rows whose MaxWeight is 60, 70 and 80 and a weight of 65, the
                // 60 row is skipped, 70 is chosen and 80 is not smaller. A weight of 90 matches
                // nothing, so GetWeightClass returns null and GetWeightClassId returns 0.
                if (weight > pair.Value.MaxWeight) 
                    continue;

                // The comparison is strict, so among rows with equal MaxWeight the first one met
                // in Values order is kept.
                if (result.Value == null || result.Value.MaxWeight > pair.Value.MaxWeight)
                    result = pair;
            }

            return result;
        }
    }
}

/*
 * Row describing an inclusive range of short values from From to To.
 */
using UnityEngine;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class ItemRangeGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "From", Index = 0)]
        public short From { get { return Get<short>(0); } }

        [Data(Desc = "To", Index = 1)]
        public short To { get { return Get<short>(1); } }

        #endregion
        #region Related
        /// <summary>
        /// Counts both ends: From 10 and To 14 give 5. A To below From gives zero or a negative
        /// count.
        /// </summary>
        public int Count => To - From + 1;
        #endregion
    }
}

/*
 * Row with one column at index 0, exposed as TacticIdValue, that holds a dictionary mapping byte
 * keys to integer values.
 */
using Obravel.Storage;
using System;
using System.Collections.Generic;
using Common.Enums;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class EffectTacticGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "TacticIdValue", Index = 0)]
        public Dictionary<byte, int> TacticIdValue { get { return Get<Dictionary<byte, int>>(0); } }

        #endregion
    }
}

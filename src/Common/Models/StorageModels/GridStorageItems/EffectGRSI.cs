/*
 * Row of the effect grid with a single plain-string Name column at index 0, read through Get
 * rather than localized.
 */
using System;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class EffectGRSI : GridRowStorageItem {
        [Data(Desc = "Name", Index = 0)]
        public string Name {
            get {
                return Get<string>(0);
            }
        }
    }
}

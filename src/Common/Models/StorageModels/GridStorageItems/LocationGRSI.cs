/*
 * Location row with one localized name column at index 0, read through the Name shortcut via
 * GetLocalized. GymTypeGRSI resolves its LocationId to these rows.
 */
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class LocationGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Name", Index = 0)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        public string Name { get { return GetLocalized(0); } }

        #endregion
    }
}

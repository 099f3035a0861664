/*
 * Row of the face-type-group grid with localized name and description columns at indexes 0 and 1.
 * The Name and Description shortcuts fetch the text through GetLocalized with those same indexes,
 * so shortcut and Data indexes must stay in step.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class FaceTypeGroupGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Name", Index = 0)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 1)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        public string Name { get { return GetLocalized(0); } }
        public string Description { get { return GetLocalized(1); } }

        #endregion

    }
}

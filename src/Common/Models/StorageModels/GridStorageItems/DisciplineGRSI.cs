/*
 * Describes one row of the discipline grid. Three columns are declared with Data attributes: a
 * localized name at index 0, a description at index 1 and an Active flag at index 2. The Name and
 * Description shortcuts fetch the localized text by the same indexes through GetLocalized.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class DisciplineGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Name", Index = 0)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 1)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Active", Index = 2)]
        public bool Active {
            get {
                return Get<bool>(2);
            }
        }

        #endregion
        #region Shortcuts

        public string Name { get { return GetLocalized(0); } }
        public string Description { get { return GetLocalized(1); } }

        #endregion

    }
}

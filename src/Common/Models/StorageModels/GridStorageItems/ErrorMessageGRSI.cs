/*
 * Row of the error-message grid with localized title and description columns at indexes 0 and 1.
 * The Title and Description shortcuts fetch the text through GetLocalized with those same indexes,
 * so a shortcut's index must move with its column if the columns are reordered.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class ErrorMessageGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Title", Index = 0)]
        public Dictionary<string, string> TitleTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 1)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        public string Title { get { return GetLocalized(0); } }
        public string Description { get { return GetLocalized(1); } }

        #endregion
    }
}

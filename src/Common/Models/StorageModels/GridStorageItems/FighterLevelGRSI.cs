/*
 * Fighter level row: a byte Level at index 0, an int SkillPoints count at index 1 and a localized
 * name at index 2. The Name shortcut reads index 2, so it must change together with
 * NameTranslate's Data index if the columns are reordered.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class FighterLevelGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Level", Index = 0)]
        public byte Level { get { return Get<byte>(0); } }

        [Data(Desc = "SkillPoints", Index = 1)]
        public int SkillPoints { get { return Get<int>(1); } }

        [Data(Desc = "Name", Index = 2)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        public string Name { get { return GetLocalized(2); } }

        #endregion

    }
}

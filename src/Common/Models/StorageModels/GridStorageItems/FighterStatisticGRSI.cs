/*
 * Fighter statistic row: a skill id at index 0, an IsDefended flag at index 1 and a localized name
 * at index 2 that the Name shortcut reads.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class FighterStatisticGRSI : GridRowStorageItem {
        #region Data

        /// <summary>
        /// The byte is the key of a SkillGSI row; RelatedGrid names that grid's Name member for it.
        /// </summary>
        [Data(Desc = "SkillId", Index = 0)]
        [RelatedGrid(typeof(SkillGSI), "Name")]
        public byte SkillId { get { return Get<byte>(0); } }

        [Data(Desc = "IsDefended", Index = 1)]
        public bool IsDefended { get { return Get<bool>(1); } }

        [Data(Desc = "Name", Index = 2)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        public string Name { get { return GetLocalized(2); } }

        #endregion

    }
}

/*
 * Gym personnel type row: a tier byte at index 0, an ItemIdCount array named Generate at index 1,
 * and localized name and description at indexes 2 and 3. The shortcuts fetch the localized text by
 * those indexes.
 */
using Common.Types;
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class GymPersonnelTypeGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "Tier", Index = 0)]
        public byte Tier { get { return Get<byte>(0); } }

        [Data(Desc = "Generate", Index = 1)]
        public ItemIdCount[] Generate { get { return Get<ItemIdCount[]>(1); } }

        [Data(Desc = "Name", Index = 2)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 3)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Shortcuts

        /// <summary>
        /// Name and Description use indexes 2 and 3, matching the Data indexes of the two
        /// translation columns; keep them aligned if columns move.
        /// </summary>
        public string Name { get { return GetLocalized(2); } }
        public string Description { get { return GetLocalized(3); } }

        #endregion

    }
}

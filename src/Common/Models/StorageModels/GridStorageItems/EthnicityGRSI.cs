/*
 * Ethnicity row with a localized name at index 0, read through the Name shortcut. A byte array of
 * skin types at index 1 is returned exactly as Get yields it, with no RelatedGrid link.
 */
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class EthnicityGRSI : GridRowStorageItem {

        [Data(Desc="Name", Index=0)]
        public Dictionary<string,string> NameTranslate { get { return new Dictionary<string,string>() { }; } }

        [Data(Desc="SkinTypes", Index=1)]
        public byte[] SkinTypes { get { return Get<byte[]>(1); } }

        #region Shortcuts
        public string Name { get { return GetLocalized(0); } }
        #endregion
    }
}

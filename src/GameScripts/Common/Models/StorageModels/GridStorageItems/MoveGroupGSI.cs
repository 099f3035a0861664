/*
 * Defines the byte-keyed static move-group grid under grid key 150. Each row has only a localized
 * name at column 0, and NameTranslate returns a new empty dictionary on every read.
 */
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class MoveGroupGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "Name")]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }
    }

    public class MoveGroupGSI : ByteStaticGSI<MoveGroupGRSI>
    {
        public override byte GridKey
        {
            get { return 150; }
        }
    }
}

/*
 * Both members describe field 0: Name returns its text through GetLocalized(0), while
 * NameTranslate returns a new empty dictionary on each read.
 */
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    // A row that holds only a translated name.
    public class NameTypeGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }
    }
}

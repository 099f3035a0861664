/*
 * Short-keyed grid under key 153 that lists the words StringHelper detects and masks.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class CurseWordGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "Word")]
		public string Word { get { return Get<string>(0); } }
    }

    public class CurseWordGSI : ShortStaticGSI<CurseWordGRSI>
    {
        public override byte GridKey
        {
            get { return 153; }
        }
    }
}

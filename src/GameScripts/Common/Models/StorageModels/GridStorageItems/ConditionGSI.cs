/*
 * Byte-keyed condition grid under key 113, whose rows hold a single plain, unlocalized name.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class ConditionGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "Name")]
		public string Name { get { return Get<string>(0); } }
    }

    public class ConditionGSI : ByteStaticGSI<ConditionGRSI>
    {
        public override byte GridKey
        {
            get { return 113; }
        }
    }
}

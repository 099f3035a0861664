/*
 * Dynamic grid under key 103 that maps short ids to a default count. It is reached through
 * Instance, and its keys are stored as two bytes with the low byte first.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class DefaultCountableItemGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "count")]
		public int Count { get { return Get<int>(0); } }
    }

    public class DefaultCountableItemDGSI : DynamicGSI<short, DefaultCountableItemGRSI>
    {
        public static DefaultCountableItemDGSI Instance
        {
            get { return Storage.GetGrid<DefaultCountableItemDGSI>(); }
        }

        public override byte GridKey
        {
            get { return 103; }
        }

        protected override byte[] Parse(short innerKey)
        {
            // The low byte comes first, so id 258 becomes [2, 1].
            return new[] { (byte)innerKey, (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }
}

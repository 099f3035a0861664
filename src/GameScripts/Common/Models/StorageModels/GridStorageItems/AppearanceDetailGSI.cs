/*
 * Maps the rows of grid 162 to appearance-detail fields. AppearanceDetailGRSI reads each column by
 * its Data index through Get<T> or GetLocalized. AppearanceDetailGSI ties that row type to a byte
 * key and converts byte, string and long keys to it.
 */
using Common.Types;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class AppearanceDetailGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "ItemId")]
		public byte ItemId { get { return Get<byte>(0); } }

		[Data(Index = 1, Desc = "Name")]
		public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

		public string Name { get { return GetLocalized(1); } }

		[Data(Index = 2, Desc = "Price")]
		public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(2); } }

		[Data(Index = 3, Desc = "Type")]
		public byte Type { get { return Get<byte>(3); } }

		[Data(Index = 4, Desc = "Gender")]
		public byte Gender { get { return Get<byte>(4); } }

		[Data(Index = 5, Desc = "Rarity")]
		public float Rarity { get { return Get<float>(5); } }

		[Data(Index = 6, Desc = "RequiredQuests")]
		public short[] RequiredQuests { get { return Get<short[]>(6); } }

		[Data(Index = 7, Desc = "RequiredAchievements")]
		public short[] RequiredAchievements { get { return Get<short[]>(7); } }

		[Data(Index = 8, Desc = "WeightClasses")]
		public short[] WeightClasses { get { return Get<short[]>(8); } }
    }

    public class AppearanceDetailGSI : DynamicGSI<byte, AppearanceDetailGRSI>
    {
        public static AppearanceDetailGSI Instance
        {
            get { return Storage.GetGrid<AppearanceDetailGSI>(); }
        }

        public override byte GridKey
        {
            get { return 162; }
        }

        /// <summary>
        /// Wraps the key as a one-byte array, so 7 becomes [7].
        /// </summary>
        protected override byte[] Parse(byte innerKey)
        {
            return new[] { innerKey };
        }

        protected override byte Parse(string innerKey)
        {
            // byte.Parse throws for text that is not numeric or is outside 0 to 255, such as
            // "300".
            return byte.Parse(innerKey);
        }

        protected override byte Parse(long innerKey)
        {
            // In the default unchecked context the cast keeps only the low 8 bits, so 300 becomes
            // 44.
            return (byte)innerKey;
        }
    }
}

/*
 * Defines the appearance grid (key 126), keyed by AppearanceTypes, whose rows hold a byte maximum
 * and a localized name. The Parse overloads map the enum to and from a one-byte key, a numeric
 * string or a long.
 */
using Common.Enums;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class AppearanceGRSI : GridRowStorageItem

    {
        [Data(Index = 0, Desc = "MaxValue")]
        public byte MaxValue { get { return Get<byte>(0); } }

	    [Data(Index = 1, Desc = "Name")]
		public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

		public string Name { get { return GetLocalized(1); } }
    }

    public class AppearanceGSI : EnumKeyGSI<AppearanceTypes, AppearanceGRSI>
    {
        public static AppearanceGSI Instance
        {
            get { return Storage.GetGrid<AppearanceGSI>(); }
        }

        public override byte GridKey
        {
            get { return 126; }
        }

        protected override byte[] Parse(AppearanceTypes innerKey)
        {
            return new[] { (byte)innerKey };
        }

        protected override AppearanceTypes Parse(string innerKey)
        {
            // The string must hold the numeric value, not the enum's name.
            return (AppearanceTypes)byte.Parse(innerKey);
        }

        protected override AppearanceTypes Parse(long innerKey)
        {
            return (AppearanceTypes)(byte)innerKey;
        }
    }
}

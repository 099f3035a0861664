/*
 * Byte-keyed campaign tier grid under key 161. The localized name is in column 0 and the
 * description in column 1, both read through GetLocalized. The Translate properties return new
 * empty dictionaries and only carry the column attributes.
 */
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class CampaignTiersGRSI : GridRowStorageItem

    {
		[Data(Index = 0, Desc = "Name")]
		public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

		public string Name { get { return GetLocalized(0); } }

	    [Data(Index = 1, Desc = "Description")]
		public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

		public string Description { get { return GetLocalized(1); } }
    }

    public class CampaignTiersGSI : ByteStaticGSI<CampaignTiersGRSI>
    {
        public override byte GridKey
        {
            get { return 161; }
        }
    }
}

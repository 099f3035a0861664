/*
 * Short-keyed city grid under key 106, with a localized name in column 0 and a nationality byte in
 * column 1.
 */
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class CityGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "Name")]
		public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

		public string Name { get { return GetLocalized(0); } }

		public NationalityGRSI Nationality
		{
			get { return Storage.GetGrid<NationalityGSI>().Get(NationalityId); }
		}

		[Data(Index = 1, Desc = "NationalityId"), RelatedGrid(typeof(NationalityGSI), "Name")]
		public byte NationalityId { get { return Get<byte>(1); } }

    }

    public class CityGSI : ShortStaticGSI<CityGRSI>
    {
        public override byte GridKey
        {
            get { return 106; }
        }
    }
}

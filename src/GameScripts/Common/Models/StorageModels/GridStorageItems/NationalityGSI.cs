/*
 * Defines the byte-keyed static nationality grid under grid key 140. Each row has a localized name
 * at column 0, which Name reads in the current language and NameEN reads in English. Column 1
 * holds the id of a row of RegionGSI.
 */
using Obravel.Storage;
using Obravel.Types.Locale;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class NationalityGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "Name")]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }

        public string NameEN { get { return GetLocalized(0, Locale.EN); } }

        [Data(Index = 1, Desc = "RegionId"), RelatedGrid(typeof(RegionGSI), "Name")]
        public byte RegionId { get { return Get<byte>(1); } }
    }

    public class NationalityGSI : ByteStaticGSI<NationalityGRSI>
    {
        public override byte GridKey
        {
            get { return 140; }
        }
    }
}

/*
 * Defines the move-outcome-type grid, byte-keyed and static under grid key 143, whose rows hold
 * only a localized name at column 0. Name reads that name in the current language and NameEN
 * always reads it in English.
 */
using Obravel.Storage;
using Obravel.Types.Locale;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class MoveOutcomeTypeGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "Name")]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }

        public string NameEN { get { return GetLocalized(0, Locale.EN); } }
    }

    public class MoveOutcomeTypeGSI : ByteStaticGSI<MoveOutcomeTypeGRSI>
    {
        public override byte GridKey
        {
            get { return 143; }
        }
    }
}

/*
 * Defines tactic group rows that carry only a localized name, and TacticGroupGSI, the grid
 * TacticGRSI.Tactic looks them up in.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;
using Obravel.Types.Locale;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.TACTIC_GROUP_GSI)]
    public class TacticGroupGRSI : GridRowStorageItem
    {
        public TacticGroupGRSI()
        { }

        [Data(Index = Index.TACTIC_GROUP_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TACTIC_GROUP_GRSI.NAME); }
        }
    }

    [Grid(GridKey = Network.Services.InFight.TACTIC_GROUP_GSI)]
    public class TacticGroupGSI : ByteStaticGSI<TacticGroupGRSI>
    {
        /// <summary>
        /// Kept equal to the Grid attribute's key on this class.
        /// </summary>
        public override byte GridKey { get { return Network.Services.InFight.TACTIC_GROUP_GSI; } }
    }
}

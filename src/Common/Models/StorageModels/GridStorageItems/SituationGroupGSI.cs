/*
 * Defines situation group rows, each with a localized name and description, and SituationGroupGSI,
 * the grid holding them. SituationGRSI.SituationGroup resolves its group id against this grid.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.SITUATION_GROUP_GSI)]
    public class SituationGroupGRSI : GridRowStorageItem
    {
        public SituationGroupGRSI()
        { }

        /// <summary>
        /// Returns a new empty dictionary on every call; the name is read through Name.
        /// </summary>
        [Data(Index = Index.SITUATION_GROUP_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.SITUATION_GROUP_GRSI.NAME); }
        }

        [Data(Index = Index.SITUATION_GROUP_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get { return GetLocalized(Index.SITUATION_GROUP_GRSI.DESCRIPTION); }
        }
    }

    [Grid(GridKey = Network.Services.InFight.SITUATION_GROUP_GSI)]
    public class SituationGroupGSI : ByteStaticGSI<SituationGroupGRSI>
    {
        /// <summary>
        /// Must stay equal to the key in this class's Grid attribute.
        /// </summary>
        public override byte GridKey { get { return Network.Services.InFight.SITUATION_GROUP_GSI; } }
    }
}

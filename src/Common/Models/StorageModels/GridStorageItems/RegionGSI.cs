/*
 * Defines region rows that hold only a localized name, and RegionGSI, the grid registered under
 * the region key that holds them.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.REGION_GSI)]
    public class RegionGRSI : GridRowStorageItem
    {
        public RegionGRSI()
        { }

        /// <summary>
        /// A fresh empty dictionary on every call; it carries the Data attribute, and the name text
        /// itself comes from Name.
        /// </summary>
        [Data(Index = Index.REGION_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.REGION_GRSI.NAME); }
        }
    }

    [Grid(GridKey = Network.Services.InFight.REGION_GSI)]
    public class RegionGSI : ByteStaticGSI<RegionGRSI>
    {
        public override byte GridKey { get { return Network.Services.InFight.REGION_GSI; } }
    }
}

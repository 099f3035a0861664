/*
 * Defines talent type rows, each with a localized name and description, and TalentTypeGSI, the
 * grid that TalentGRSI.TypeId refers to.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;


namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.Living.TALENT_TYPE_GSI)]
    public class TalentTypeGRSI : GridRowStorageItem
    {
        public TalentTypeGRSI()
        { }

        [Data(Index = Index.TALENT_TYPE_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TALENT_GROUP_GRSI.NAME); }
        }

        /// <summary>
        /// Another fresh empty dictionary, there only to carry the Data attribute; the text is read
        /// through Description.
        /// </summary>
        [Data(Index = Index.TALENT_TYPE_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get { return GetLocalized(Index.TALENT_TYPE_GRSI.DESCRIPTION); }
        }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_TYPE_GSI)]
    public class TalentTypeGSI : ByteStaticGSI<TalentTypeGRSI>
    {
        /// <summary>
        /// The Grid attribute on this class uses the same constant.
        /// </summary>
        public override byte GridKey { get { return Network.Services.Living.TALENT_TYPE_GSI; } }
    }
}

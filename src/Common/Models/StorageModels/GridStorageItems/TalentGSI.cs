/*
 * Holds two grids. TalentGroupGRSI rows (in TalentGroupGSI) carry a localized name and
 * description. TalentGRSI rows, held in TalentGSI under short keys, carry a localized name and
 * description, a type id into TalentTypeGSI, a group id into TalentGroupGSI, and the Separated and
 * Purchasable flags. Unlike most rows here, TalentGRSI also offers lookups for an explicit locale
 * code.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;


namespace Common.Models.StorageModels.GridStorageItems
{
    /// <summary>
    /// Although named for talents, this class is registered under the talent group key, and
    /// TalentGRSI.GroupId points at these rows.
    /// </summary>
    [Grid(GridKey = Network.Services.Living.TALENT_GROUP_GSI)]
    public class TalentGroupGRSI : GridRowStorageItem
    {
        public TalentGroupGRSI()
        { }

        [Data(Index = Index.TALENT_GROUP_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TALENT_GROUP_GRSI.NAME); }
        }

        [Data(Index = Index.TALENT_GROUP_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get { return GetLocalized(Index.TALENT_GROUP_GRSI.DESCRIPTION); }
        }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_GROUP_GSI)]
    public class TalentGroupGSI : ByteStaticGSI<TalentGroupGRSI>
    {
        public override byte GridKey { get { return Network.Services.Living.TALENT_GROUP_GSI; } }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_GSI)]
    public class TalentGRSI : GridRowStorageItem
    {
        public TalentGRSI()
        { }

        /// <summary>
        /// Returns a new empty dictionary each call; it only carries the Data attribute for the
        /// NAME index.
        /// </summary>
        [Data(Index = Index.TALENT_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TALENT_GRSI.NAME); }
        }

        /// <summary>
        /// Same index as Name, but the caller picks the locale through code instead of leaving it
        /// to GetLocalized.
        /// </summary>
        public string GetLocalizedName(string code)
        {
            return GetLocalized(Index.TALENT_GRSI.NAME, code);
        }

        [Data(Index = Index.TALENT_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get { return GetLocalized(Index.TALENT_GRSI.DESCRIPTION); }
        }

        /// <summary>
        /// The counterpart of GetLocalizedName for the description index.
        /// </summary>
        public string GetLocalizedDescription(string code)
        {
            return GetLocalized(Index.TALENT_GRSI.DESCRIPTION, code);
        }

        /// <summary>
        /// RelatedGrid ties this to TalentTypeGSI, and GroupId below to TalentGroupGSI; both are
        /// bytes, while talents are keyed by short.
        /// </summary>
        [Data(Index = Index.TALENT_GRSI.TALENT_TYPE_ID, Desc = "TypeId", Value = typeof(byte))]
        [RelatedGrid(typeof(TalentTypeGSI), "Name")]
        public byte TypeId { get { return Get<byte>(Index.TALENT_GRSI.TALENT_TYPE_ID); } }

        [Data(Index = Index.TALENT_GRSI.GROUP_ID, Desc = "GroupId", Value = typeof(byte))]
        [RelatedGrid(typeof(TalentGroupGSI), "Name")]
        public byte GroupId { get { return Get<byte>(Index.TALENT_GRSI.GROUP_ID); } }

        /// <summary>
        /// Separated and Purchasable are stored flags; nothing in these classes reads them.
        /// </summary>
        [Data(Index = Index.TALENT_GRSI.SEPARATED, Desc = "Separated", Value = typeof(bool))]
        public bool Separated { get { return Get<bool>(Index.TALENT_GRSI.SEPARATED); } }

        [Data(Index = Index.TALENT_GRSI.PURCHASABLE, Desc = "Purchasable", Value = typeof(bool))]
        public bool Purchasable { get { return Get<bool>(Index.TALENT_GRSI.PURCHASABLE); } }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_GSI)]
    public class TalentGSI : DynamicGSI<short, TalentGRSI>
    {
        public override byte GridKey { get { return Network.Services.Living.TALENT_GSI; } }

        /// <summary>
        /// Short keys are serialized low byte first, so 1000 gives {232, 3}. A long key is narrowed
        /// by a cast, which drops its high bits.
        /// </summary>
        protected override byte[] Parse(short innerKey)
        {
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }
}

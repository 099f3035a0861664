/*
 * Describes tactics. Each TacticGRSI row holds a localized name and description, a discipline id,
 * a tactic group id and an order within that group. Tactic resolves the group id to a
 * TacticGroupGRSI row by fetching TacticGroupGSI from storage on each access.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;
using Obravel.Types.Locale;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.TACTIC_GSI)]
    public class TacticGRSI : GridRowStorageItem
    {
        public TacticGRSI()
        { }

        [Data(Index = Index.TACTIC_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TACTIC_GRSI.NAME); }
        }

        [Data(Index = Index.TACTIC_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get { return GetLocalized(Index.TACTIC_GRSI.DESCRIPTION); }
        }

        /// <summary>
        /// The stored index is DISCIPLINE_TYPE_ID while the property is named DisciplineId.
        /// RelatedGrid links the value to TacticDisciplineGSI by Name.
        /// </summary>
        [Data(Index = Index.TACTIC_GRSI.DISCIPLINE_TYPE_ID, Desc = "DisciplineId", Value = typeof(byte))]
        [RelatedGrid(typeof(TacticDisciplineGSI), "Name")]
        public byte DisciplineId { get { return Get<byte>(Index.TACTIC_GRSI.DISCIPLINE_TYPE_ID); } }

        [Data(Index = Index.TACTIC_GRSI.TACTIC_GROUP_TYPE_ID, Desc = "GroupId", Value = typeof(byte))]
        [RelatedGrid(typeof(TacticGroupGSI), "Name")]
        public byte TacticGroupId { get { return Get<byte>(Index.TACTIC_GRSI.TACTIC_GROUP_TYPE_ID); } }
        /// <summary>
        /// Despite the name, this returns the group row for TacticGroupId, not a tactic; it is
        /// fetched fresh from storage each time.
        /// </summary>
        public TacticGroupGRSI Tactic { get { return Obravel.Storage.Storage.GetGrid<TacticGroupGSI>().Get(TacticGroupId); } }

        /// <summary>
        /// A byte read as stored; nothing here sorts rows by it.
        /// </summary>
        [Data(Index = Index.TACTIC_GRSI.GROUP_ORDER, Desc = "GroupOrder", Value = typeof(byte))]
        public byte GroupOrder { get {return Get<byte>(Index.TACTIC_GRSI.GROUP_ORDER); } }
    }

    [Grid(GridKey = Network.Services.InFight.TACTIC_GSI)]
    public class TacticGSI : ByteStaticGSI<TacticGRSI>
    {
        public override byte GridKey { get { return Network.Services.InFight.TACTIC_GSI; } }
    }
}

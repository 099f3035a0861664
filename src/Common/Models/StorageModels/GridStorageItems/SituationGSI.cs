/*
 * Describes fight situations. Each SituationGRSI row holds a localized name and description, a
 * submissive flag, a situation group id, and two byte arrays of move ids. SituationGroup turns the
 * stored group id into a row by asking storage for SituationGroupGSI on each access. SituationGSI
 * adds a grid-wide default situation id and a static accessor that fetches the grid from storage.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;
using Obravel.Types.Locale;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.SITUATION_GSI)]
    public class SituationGRSI : GridRowStorageItem
    {
        public SituationGRSI()
        { }

        [Data(Index = Index.SITUATION_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }
        /// <summary>
        /// Passes Locale.EN explicitly, while Name below passes no locale and so leaves the choice
        /// to GetLocalized.
        /// </summary>
        public string NameEN { get { return GetLocalized(Index.SITUATION_GRSI.NAME, Locale.EN); } }
        public string Name
        {
            get { return GetLocalized(Index.SITUATION_GRSI.NAME); }
        }

        [Data(Index = Index.SITUATION_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }
        public string Description
        {
            get { return GetLocalized(Index.SITUATION_GRSI.DESCRIPTION); }
        }

        [Data(Index = Index.SITUATION_GRSI.SUBMISSIVE, Desc = "Submissive", Value = typeof(bool))]
        public bool Submissive { get { return Get<bool>(Index.SITUATION_GRSI.SUBMISSIVE); } }

        [Data(Index = Index.SITUATION_GRSI.SITUATION_GROUP_ID, Desc = "SituationGroupId", Value = typeof(byte))]
        [RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationGroupId { get { return Get<byte>(Index.SITUATION_GRSI.SITUATION_GROUP_ID); } }
        /// <summary>
        /// Looks up the grid and the row again on every access, so the result follows whatever
        /// SituationGroupGSI currently holds for this id.
        /// </summary>
        public SituationGroupGRSI SituationGroup { get { return Obravel.Storage.Storage.GetGrid<SituationGroupGSI>().Get(SituationGroupId); } }

        /// <summary>
        /// This array and the one below are lists of move ids. RelatedGrid links their entries to
        /// MoveGSI by Name.
        /// </summary>
        [Data(Index = Index.SITUATION_GRSI.TARGET_ALLOWED_MOVE_IDS, Desc = "TargetsAllowedMoveIds", Value = typeof(byte[]))]
        [RelatedGrid(typeof(MoveGSI), "Name")]
        public byte[] TargetsAllowedMoveIds { get { return Get<byte[]>(Index.SITUATION_GRSI.TARGET_ALLOWED_MOVE_IDS); } }

        [Data(Index = Index.SITUATION_GRSI.SITUATION_ALLOWED_MOVE_IDS, Desc = "SituationsAllowedMoveIds", Value = typeof(byte[]))]
        [RelatedGrid(typeof(MoveGSI), "Name")]
        public byte[] SituationsAllowedMoveIds { get { return Get<byte[]>(Index.SITUATION_GRSI.SITUATION_ALLOWED_MOVE_IDS); } }
    }

    [Grid(GridKey = Network.Services.InFight.SITUATION_GSI)]
    public class SituationGSI : ByteStaticGSI<SituationGRSI>
    {
        /// <summary>
        /// Each read calls Storage.GetGrid rather than keeping a field.
        /// </summary>
        public static SituationGSI Instance { get { return Obravel.Storage.Storage.GetGrid<SituationGSI>(); } }

        public override byte GridKey { get { return Network.Services.InFight.SITUATION_GSI; } }

        /// <summary>
        /// A single grid-wide byte, read from the SITUATION_GSI index set rather than from a row.
        /// </summary>
        [Data(Index = Index.SITUATION_GSI.DEFALUT_SITUATION_ID, Desc = "DefaultSituationId", Value = typeof(byte))]
        public byte DefaultSituationId { get { return Get<byte>(Index.SITUATION_GSI.DEFALUT_SITUATION_ID); } }
    }
}

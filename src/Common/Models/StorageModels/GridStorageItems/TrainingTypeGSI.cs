/*
 * Describes training types. Each TrainingTypeGRSI row holds a duration in minutes, the skill ids
 * the training works on, and a localized name and short name. TrainingTypeGSI holds these rows and
 * adds one grid-wide value, a base item id for completing training.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Obravel.Types;
using Obravel.Types.Locale;


namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InTown.TRAINING_TYPE_GSI)]
    public class TrainingTypeGRSI : GridRowStorageItem
    {
        public TrainingTypeGRSI()
        { }

        /// <summary>
        /// Stored under the DURATION index; the value is read as a short count of minutes, per its
        /// Desc.
        /// </summary>
        [Data(Index = Index.TRAINING_TYPE_GRSI.DURATION, Desc = "DurationInMinutes", Value = typeof(short))]
        public short DurationInMinutes { get { return Get<short>(Index.TRAINING_TYPE_GRSI.DURATION); } }

        /// <summary>
        /// Each byte is a skill id; RelatedGrid shows it by SkillGSI's Name.
        /// </summary>
        [Data(Index = Index.TRAINING_TYPE_GRSI.TRAINING_SKILLS, Desc = "TrainingSkills", Value = typeof(byte[]))]
        [RelatedGrid(typeof(SkillGSI), "Name")]
        public byte[] TrainingSkills { get { return Get<byte[]>(Index.TRAINING_TYPE_GRSI.TRAINING_SKILLS); } }

        [Data(Index = Index.TRAINING_TYPE_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.TRAINING_TYPE_GRSI.NAME); }
        }

        [Data(Index = Index.TRAINING_TYPE_GRSI.SHORT_NAME, Desc = "ShortName", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> ShortNameTranslate { get { return new Dictionary<string, string>(); } }

        public string ShortName
        {
            get { return GetLocalized(Index.TRAINING_TYPE_GRSI.SHORT_NAME); }
        }
    }

    [Grid(GridKey = Network.Services.InTown.TRAINING_TYPE_GSI)]
    public class TrainingTypeGSI : ByteStaticGSI<TrainingTypeGRSI>
    {
        public override byte GridKey { get { return Network.Services.InTown.TRAINING_TYPE_GSI; } }

        /// <summary>
        /// A grid-wide short read from the TRAINING_TYPE_GSI index set, not from a row.
        /// </summary>
        [Data(Index = Index.TRAINING_TYPE_GSI.COMPLETE_TRAINING_BASE_ITEM_ID, Desc = "Complete Training BaseItemId", Value = typeof(short))]
        public short CompleteTrainingBaseItemId { get { return Get<short>(Index.TRAINING_TYPE_GSI.COMPLETE_TRAINING_BASE_ITEM_ID); } }
    }
}

/*
 * Describes trainers and helpers that read their data. TrainerGRSI rows hold age, nationality,
 * discipline, training type ids, a per-skill point map, price and fee arrays, popularity, tier,
 * training points, a localized name and biography, and an added duration. TrainerGSI holds these
 * rows. TrainerGRSIExt lists a trainer's skill ids, sums their points, and tells coaches apart by
 * discipline id.
 */
using System;
using System.Collections.Generic;
using Common.Helpers;
using Common.Types;
using Obravel.Storage;
using Obravel.Types;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InTown.TRAINER_GSI)]
    public class TrainerGRSI : GridRowStorageItem
    {
        public TrainerGRSI()
        { }

        [Data(Desc = "Age", Index = Index.TRAINER_GRSI.AGE, Value = typeof(byte))]
        public byte Age { get { return Get<byte>(Index.TRAINER_GRSI.AGE); } }

        [Data(Desc = "NationalityId", Index = Index.TRAINER_GRSI.NATIONALITY_ID, Value = typeof(byte))]
        [RelatedGrid(typeof(NationalityGSI), "Name")]
        public byte NationalityId { get { return Get<byte>(Index.TRAINER_GRSI.NATIONALITY_ID); } }

        [Data(Desc = "DisciplineId", Index = Index.TRAINER_GRSI.DISCIPLINE_TYPE_ID, Value = typeof(byte))]
        [RelatedGrid(typeof(DisciplineGSI), "Name")]
        public byte DisciplineId { get { return Get<byte>(Index.TRAINER_GRSI.DISCIPLINE_TYPE_ID); } }

        [Data(Desc = "TrainingTypeIds", Index = Index.TRAINER_GRSI.TRAINING_TYPE_IDS, Value = typeof(byte[]))]
        [RelatedGrid(typeof(TrainingTypeGSI), "Name")]
        public byte[] TrainingTypeIds { get { return Get<byte[]>(Index.TRAINER_GRSI.TRAINING_TYPE_IDS); } }

        /// <summary>
        /// Maps a skill id to the points this trainer gives in it. GetSkills and GetTotalSkillPoint
        /// read its keys and values.
        /// </summary>
        [Data(Desc = "TrainingSkillIdPoint", Index = Index.TRAINER_GRSI.TRAINING_SKILL_POINTS, Value = typeof(Dictionary<byte, short>))]
        public Dictionary<byte, short> TrainingSkillIdPoint { get { return Get<Dictionary<byte, short>>(Index.TRAINER_GRSI.TRAINING_SKILL_POINTS); } }

        /// <summary>
        /// Price and TrainingFee are separate ItemIdCount arrays, so each can list several items
        /// with counts.
        /// </summary>
        [Data(Desc = "Price", Index = Index.TRAINER_GRSI.PRICE, Value = typeof(ItemIdCount[]))]
        public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(Index.TRAINER_GRSI.PRICE); } }

        [Data(Desc = "TrainingFee", Index = Index.TRAINER_GRSI.TRAINING_FEE, Value = typeof(ItemIdCount[]))]
        public ItemIdCount[] TrainingFee { get { return Get<ItemIdCount[]>(Index.TRAINER_GRSI.TRAINING_FEE); } }

        [Data(Desc = "Popularity", Index = Index.TRAINER_GRSI.POPULARITY, Value = typeof(short))]
        public short Popularity { get { return Get<short>(Index.TRAINER_GRSI.POPULARITY); } }

        [Data(Desc = "Tier", Index = Index.TRAINER_GRSI.TIER, Value = typeof(byte))]
        public byte Tier { get { return Get<byte>(Index.TRAINER_GRSI.TIER); } }

        [Data(Desc = "TrainingPoints", Index = Index.TRAINER_GRSI.TRAINING_POINTS, Value = typeof(byte))]
        public byte TrainingPoints { get { return Get<byte>(Index.TRAINER_GRSI.TRAINING_POINTS); } }

        [Data(Desc = "Name", Index = Index.TRAINER_GRSI.NAME, Value = typeof(Dictionary<string,string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }
        
        public string Name
        {
            get { return GetLocalized(Index.TRAINER_GRSI.NAME); }
        }

        /// <summary>
        /// A short number of minutes, per its Desc, so at most 32767.
        /// </summary>
        [Data(Desc = "Add Duration (in minutes)", Index = Index.TRAINER_GRSI.ADD_DURATION_IN_MINUTES, Value = typeof(short))]
        public short AddDurationInMinutes { get { return Get<short>(Index.TRAINER_GRSI.ADD_DURATION_IN_MINUTES); } }
        
        [Data(Desc = "Biography", Index = Index.TRAINER_GRSI.BIOGRAPHY, Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> BiographyTranslate { get { return new Dictionary<string, string>(); } }

        public string Biography
        {
            get { return GetLocalized(Index.TRAINER_GRSI.BIOGRAPHY); }
        }
    }

    /// <summary>
    /// Unlike the other grids here, this one derives from ShortStaticGSI.
    /// </summary>
    [Grid(GridKey = Network.Services.InTown.TRAINER_GSI)]
    public class TrainerGSI : ShortStaticGSI<TrainerGRSI>
    {
        public override byte GridKey { get { return Network.Services.InTown.TRAINER_GSI; } }
    }

    public static class TrainerGRSIExt
    {
        /// <summary>
        /// A null trainer gives an empty sequence. Because this is an iterator, that check runs
        /// only when enumeration starts, not at the call.
        /// </summary>
        public static IEnumerable<byte> GetSkills(this TrainerGRSI trainerGRSI)
        {
            if (trainerGRSI == null)
                yield break;
            foreach (var skillPoints in trainerGRSI.TrainingSkillIdPoint)
                yield return skillPoints.Key;
        }

        /// <summary>
        /// Adds the short point values into an int, so many entries cannot overflow a short total:
        /// {1: 5, 3: 10} gives 15. A null trainer gives 0.
        /// </summary>
        public static int GetTotalSkillPoint(this TrainerGRSI trainerGRSI)
        {
            int total = 0;
            if (trainerGRSI != null)
                foreach (var skillPoints in trainerGRSI.TrainingSkillIdPoint)
                    total += skillPoints.Value;
            return total;
        }

        /// <summary>
        /// True for any discipline id other than 10. Unlike the helpers above, there is no null
        /// check here.
        /// </summary>
        public static bool IsCoach(this TrainerGRSI trainerGRSI)
        { return trainerGRSI.DisciplineId != 10; }
    }
}

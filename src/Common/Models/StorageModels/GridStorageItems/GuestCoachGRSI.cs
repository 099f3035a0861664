/*
 * Guest coach row with seven Data columns: first and last name, efficiency, basic bonus, cooldown,
 * a skill id linked to SkillGSI and a localized title. It also carries four settable properties
 * that are not bound to any column.
 */
using Common.Models.StorageModels.GridStorageItems;
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class GuestCoachGRSI : GridRowStorageItem {
        #region Data

        [Data(Desc = "FirstName", Index = 0)]
        public string FirstName { get { return Get<string>(0); } }

        [Data(Desc="LastName", Index=1)]
        public string LastName { get { return Get<string>(1); } }

        [Data(Desc = "Efficiency", Index = 2)]
        public byte Efficiency { get { return Get<byte>(2); } }

        [Data(Desc = "BasicBonus", Index = 3)]
        public byte BasicBonus { get { return Get<byte>(3); } }

        [Data(Desc = "Cooldown", Index = 4)]
        public int Cooldown { get { return Get<int>(4); } }

        /// <summary>
        /// Byte key of a SkillGSI row; RelatedGrid names that grid's Name member.
        /// </summary>
        [Data(Desc = "Skill", Index = 5)]
        [RelatedGrid(typeof(SkillGSI), "Name")]
        public byte Skill { get { return Get<byte>(5); } }

        [Data(Desc = "Title", Index = 6)]
        public Dictionary<string, string> TitleTranslate { get { return new Dictionary<string, string>() { }; } }

        #endregion
        #region Properties

        /// <summary>
        /// FighterID, ActivationTime, CooldownDuration and IsActive are plain auto-properties
        /// without Data attributes, so they hold values set on this instance instead of reading a
        /// column through Get.
        /// </summary>
        public int FighterID { get; set; }
        public DateTime ActivationTime { get; set; }
        public int CooldownDuration { get; set; }
        public bool IsActive { get; set; }

        #endregion
        #region Shortcuts

        /// <summary>
        /// Reads index 6, the Data index of TitleTranslate.
        /// </summary>
        public string Title { get { return GetLocalized(6); } }

        #endregion
    }
}

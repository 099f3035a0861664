/*
 * Help element row: a type byte at index 0, localized title and description at indexes 1 and 2,
 * and byte ids at indexes 3 and 4. Those ids link to HelpTopicsGSI and HelpSubmenuGSI rows.
 */
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using Common.Enums;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class HelpElementsGRSI : GridRowStorageItem {
        #region Properties

        /// <summary>
        /// Casts the raw ActionId byte to HelpElementTypes without a range check, so a byte with no
        /// matching member yields an unnamed enum value.
        /// </summary>
        public HelpElementTypes Action => (HelpElementTypes)ActionId;

        #endregion

        #region Data

        [Data(Desc = "Type", Index = 0)]
        public byte ActionId { get { return Get<byte>(0); } }

        [Data(Desc = "Title", Index = 1)]
        public Dictionary<string, string> TitleTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 2)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        /// <summary>
        /// RelatedGrid marks TopicId as a HelpTopicsGSI key and SubmenuId below as a HelpSubmenuGSI
        /// key, each naming the Name member.
        /// </summary>
        [Data(Desc = "TopicId", Index = 3)]
        [RelatedGrid(typeof(HelpTopicsGSI), "Name")]
        public byte TopicId { get { return Get<byte>(3); } }

        [Data(Desc = "SubmenuId", Index = 4)]
        [RelatedGrid(typeof(HelpSubmenuGSI), "Name")]
        public byte SubmenuId { get { return Get<byte>(4); } }

        #endregion

        #region Shortcuts

        /// <summary>
        /// Reads indexes 1 and 2, the Data indexes of TitleTranslate and DescriptionTranslate.
        /// </summary>
        public string Title { get { return GetLocalized(1); } }
        public string Description { get { return GetLocalized(2); } }

        #endregion

    }
}

/*
 * Gym type row with seventeen columns at indexes 0 to 16. They cover tier, localized name and
 * description, price and requirement item lists, a location id, member, personnel, space and gold
 * limits, upkeep, per-member rates, roster size, prestige to unlock and an order number. The
 * shortcuts read the localized text and resolve the location row through LocationGSI. ModelName
 * builds a name from the localized Name and caches it in _modelName.
 */
using Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems {
    [Data]
    public class GymTypeGRSI : GridRowStorageItem {
        #region Variables

        /// <summary>
        /// Cache for ModelName; an empty string means it has not been built yet.
        /// </summary>
        private string _modelName = string.Empty;

        #endregion
        #region Data

        [Data(Desc = "Tier", Index = 0)]
        public byte Tier { get { return Get<byte>(0); } }

        [Data(Desc = "Name", Index = 1)]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Description", Index = 2)]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>() { }; } }

        [Data(Desc = "Price", Index = 3)]
        public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(3); } }

        /// <summary>
        /// Byte key of a LocationGSI row, looked up by the LocationGRSI shortcut below.
        /// </summary>
        [Data(Desc = "LocationId", Index = 4)]
        [RelatedGrid(typeof(LocationGSI), "Name")]
        public byte LocationId { get { return Get<byte>(4); } }

        [Data(Desc = "Required", Index = 5)]
        public ItemIdCount[] Required { get { return Get<ItemIdCount[]>(5); } }

        [Data(Desc = "MembersLimit", Index = 6)]
        public short MembersLimit { get { return Get<short>(6); } }

        [Data(Desc = "PersonnelLimit", Index = 7)]
        public int PersonnelLimit { get { return Get<int>(7); } }

        [Data(Desc = "SpaceLimit", Index = 8)]
        public short SpaceLimit { get { return Get<short>(8); } }

        [Data(Desc = "GoldStashLimit", Index = 9)]
        public int GoldStashLimit { get { return Get<int>(9); } }

        [Data(Desc = "GoldUpkeep", Index = 10)]
        public short GoldUpkeep { get { return Get<short>(10); } }

        [Data(Desc = "CostPerMemberPerMinute", Index = 11)]
        public float CostPerMemberPerMinute { get { return Get<float>(11); } }

        [Data(Desc = "CollectPerMemberPerMinute", Index = 12)]
        public float CollectPerMemberPerMinute { get { return Get<float>(12); } }

        [Data(Desc = "CostPerMemberForGain", Index = 13)]
        public short CostPerMemberForGain { get { return Get<short>(13); } }

        [Data(Desc = "MaxRoster", Index = 14)]
        public byte MaxRoster { get { return Get<byte>(14); } }

        [Data(Desc = "PrestigeToUnlock", Index = 15)]
        public int PrestigeToUnlock { get { return Get<int>(15); } }

        [Data(Desc = "OrderNumber", Index = 16)]
        public short OrderNumber { get { return Get<short>(16); } }
        #endregion

        #region Shortcuts

        public string Name { get { return GetLocalized(1); } }
        public string Description { get { return GetLocalized(2); } }
        /// <summary>
        /// Fetches LocationGSI from Storage and looks up LocationId on every access; the row is not
        /// cached.
        /// </summary>
        public LocationGRSI LocationGRSI { get { return Storage.GetGrid<LocationGSI>().Get(LocationId); } }
        /// <summary>
        /// Builds the name once from Name. It removes every whitespace character, then every "Gym"
        /// and "gym", and appends "_v1"; for example "Iron Gym" becomes "IronGym", then "Iron",
        /// then "Iron_v1". Because "_v1" is always appended, the cache is never left empty after
        /// the first call. Later calls return whatever Name gave at that first call.
        /// </summary>
        public string ModelName() {
            if (string.IsNullOrEmpty(_modelName)) {
                string value = new string(Name.Where(c => !Char.IsWhiteSpace(c)).ToArray()).Replace("Gym", string.Empty).Replace("gym", string.Empty);
                _modelName = string.Format("{0}_v1", value);
            }

            return _modelName.Trim();
        }
        #endregion
    }
}

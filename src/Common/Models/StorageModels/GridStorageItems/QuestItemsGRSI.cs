using System.Collections.Generic;
using Common.Enums;
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    /// <summary>
    /// Rows of the QUEST_ITEMS_GSI table. The Data indexes here are literals rather than Index
    /// constants, so each attribute and its getter must be kept in step by hand.
    /// </summary>
    [Grid(GridKey = Network.Services.Living.QUEST_ITEMS_GSI)]
    public class QuestItemsGRSI : GridRowStorageItem, IQuest
    {
        /// <summary>
        /// The Translate properties always return a new empty dictionary. They only declare a field
        /// through their attribute, while Name and Description read the localized value at the same
        /// index.
        /// </summary>
        [Data(Index = 0, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }

        [Data(Index = 1, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description { get { return GetLocalized(1); } }

        [Data(Index = 2, Desc = "Type", Value = typeof(QuestType))]
        public QuestType Type { get { return Get<QuestType>(2); } }

        [Data(Index = 3, Desc = "Action", Value = typeof(QuestActionWithItems))]
        public QuestActionWithItems Action { get { return Get<QuestActionWithItems>(3); } }

        [Data(Index = 4, Desc = "ActionCount", Value = typeof(int))]
        public int ActionCount { get { return Get<int>(4); } }

        [Data(Index = 5, Desc = "QuestIds", Value = typeof(short[]))]
        public short[] QuestIds { get { return Get<short[]>(5); } }

        [Data(Index = 6, Desc = "Reward", Value = typeof(ItemIdCount[]))]
        public ItemIdCount[] Reward { get { return Get<ItemIdCount[]>(6); } }

        [Data(Index = 7, Desc = "NavigationValues", Value = typeof(short[]))]
        public short[] NavigationValues { get { return Get<short[]>(7); } }
    }
}

/*
 * Defines the quest grid, a dynamic grid keyed by short under grid key 145, whose rows implement
 * IQuest. Each row gives a localized name and description, the quest type, the action and its
 * count, related quest ids, rewards as ItemIdCount pairs and navigation values. The Parse
 * overrides convert keys between short, text and long.
 */
using Common.Enums;
using Common.Types;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class QuestGRSI : GridRowStorageItem, IQuest
    {
        [Data(Index = 0, Desc = "Name")]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }

        [Data(Index = 1, Desc = "Description")]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description { get { return GetLocalized(1); } }

        [Data(Index = 2, Desc = "Type")]
        public QuestType Type { get { return Get<QuestType>(2); } }

        [Data(Index = 3, Desc = "Action")]
        public QuestAction Action { get { return Get<QuestAction>(3); } }

        [Data(Index = 4, Desc = "ActionCount")]
        public int ActionCount { get { return Get<int>(4); } }

        [Data(Index = 5, Desc = "QuestIds"), RelatedGrid(typeof(QuestGSI), "Name")]
        public short[] QuestIds { get { return Get<short[]>(5); } }

        [Data(Index = 6, Desc = "Reward")]
        public ItemIdCount[] Reward { get { return Get<ItemIdCount[]>(6); } }

        [Data(Index = 7, Desc = "NavigationValues")]
        public short[] NavigationValues { get { return Get<short[]>(7); } }
    }

    public class QuestGSI : DynamicGSI<short, QuestGRSI>
    {
        public override byte GridKey
        {
            get { return 145; }
        }

        protected override byte[] Parse(short innerKey)
        {
            // Writes the key little-endian, low byte first: 300 (0x012C) becomes {44, 1} and -1
            // becomes {255, 255}.
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            // Keeps only the low 16 bits of the long, so 70000 becomes 4464.
            return (short)innerKey;
        }
    }
}

/*
 * Defines the QuestAction-keyed grid under grid key 146, each row holding one navigation id. The
 * Parse overrides store a key as a single byte. They read a key back from text with byte.Parse,
 * which throws outside 0 to 255, or from a long by keeping its low byte, so 257 becomes 1.
 */
using Common.Enums;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class QuestActionGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "NavigationId")]
        public short NavigationId { get { return Get<short>(0); } }
    }

    public class QuestActionGSI : EnumKeyGSI<QuestAction, QuestActionGRSI>
    {
        public override byte GridKey
        {
            get { return 146; }
        }

        protected override byte[] Parse(QuestAction innerKey)
        {
            return new[] { (byte)innerKey };
        }

        protected override QuestAction Parse(string innerKey)
        {
            return (QuestAction)byte.Parse(innerKey);
        }

        protected override QuestAction Parse(long innerKey)
        {
            return (QuestAction)(byte)innerKey;
        }
    }
}

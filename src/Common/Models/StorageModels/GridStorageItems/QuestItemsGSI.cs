/*
 * Defines a grid of QuestItemsGRSI rows keyed by short values, and converts those keys to and from
 * a two-byte array, a string and a long.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.Living.QUEST_ITEMS_GSI)]
    public class QuestItemsGSI : DynamicGSI<short, QuestItemsGRSI>
    {
        public override byte GridKey { get { return Network.Services.Living.QUEST_ITEMS_GSI; } }

        protected override byte[] Parse(short innerKey)
        {
            // The low byte comes first, so 300 becomes {44, 1} and -1 becomes {255, 255}.
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            // The cast keeps only the low 16 bits, so 70000 becomes 4464 with no error raised.
            return (short)innerKey;
        }
    }
}

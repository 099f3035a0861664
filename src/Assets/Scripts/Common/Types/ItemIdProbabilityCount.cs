/*
 * An item id, a probability and a count, all shorts, that convert to and from the colon-separated
 * text ToString writes. For example, "12:500:3" parses to item 12, probability 500 and count 3.
 */
using System;

namespace Common.Types
{
    public struct ItemIdProbabilityCount
    {
        public ItemIdProbabilityCount(short itemId, short probabilityShort, short count)
        {
            ItemId = itemId;
            ProbabilityShort = probabilityShort;
            Count = count;
        }

        // Storage text form "itemId:probability:count", as ToString writes it.
        public ItemIdProbabilityCount(string value)
        {
            // Fewer than three parts throws. Each part must fit in a short, so a count above 32767
            // fails to parse.
            string[] parts = value.Split(':');
            ItemId = Int16.Parse(parts[0]);
            ProbabilityShort = Int16.Parse(parts[1]);
            Count = Int16.Parse(parts[2]);
        }

        public short ItemId { get; set; }
        public short ProbabilityShort { get; set; }
        public short Count { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}:{2}", ItemId, ProbabilityShort, Count);
        }
    }
}

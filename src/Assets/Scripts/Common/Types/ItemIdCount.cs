/*
 * An item id with a count that converts to and from the colon-separated text ToString writes. A
 * value written by ToString parses back to the same pair.
 */
using System;

namespace Common.Types
{
    public struct ItemIdCount
    {
        public ItemIdCount(short itemId, int count)
        {
            ItemId = itemId;
            Count = count;
        }

        // Storage text form "itemId:count", as ToString writes it.
        public ItemIdCount(string value)
        {
            // A value without ':' throws when parts[1] is read, and any parts after the second are
            // ignored.
            string[] parts = value.Split(':');
            ItemId = Int16.Parse(parts[0]);
            Count = Int32.Parse(parts[1]);
        }

        public short ItemId { get; set; }
        public int Count { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}", ItemId, Count);
        }
    }
}

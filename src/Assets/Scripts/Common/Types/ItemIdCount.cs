using System;

namespace Common.Types
{
    public struct ItemIdCount
    {
        private static readonly char[] Separators = { ':', ',', ';', ' ', '\t' };

        public ItemIdCount(short itemId, int count)
        {
            ItemId = itemId;
            Count = count;
        }

        // Storage text form "itemId:count", as ToString writes it.
        public ItemIdCount(string value)
        {
            string[] parts = value.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            ItemId = Int16.Parse(parts[0]);
            Count = parts.Length > 1 ? Int32.Parse(parts[1]) : 0;
        }

        public short ItemId { get; set; }
        public int Count { get; set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}", ItemId, Count);
        }
    }
}

/*
 * An item id and a count, set once in the constructor and read-only outside the class.
 */
namespace Common.Types.Items
{
    public class CountableItem
    {
        public CountableItem(short itemId, int count)
        {
            ItemId = itemId;
            Count = count;
        }

        public short ItemId { get; private set; }
        public int Count { get; private set; }
    }
}

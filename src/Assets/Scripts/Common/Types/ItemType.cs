/*
 * Item categories with fixed byte values: currency 1, regenerating 2.
 */
namespace Common.Types
{
    public enum ItemType : byte
    {
        Currency = 1,
        Regenerating = 2
    }
}

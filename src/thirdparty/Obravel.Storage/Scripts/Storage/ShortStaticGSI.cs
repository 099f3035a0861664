/*
 * StaticGSI specialization for short inner keys, converting through int by casts and parsing text
 * with short.Parse.
 */
namespace Obravel.Storage
{
    public abstract class ShortStaticGSI<TR> : StaticGSI<short, TR>
        where TR : GridRowStorageItem
    {
        protected override int Convert(short i)
        {
            return i;
        }

        protected override short Convert(int i)
        {
            return (short) i;
        }

        protected override byte[] Parse(short innerKey)
        {
            // Low byte first, matching the order StorageKey packs bytes: 258 serializes as [2, 1].
            return new[] {(byte) innerKey, (byte) (innerKey >> 8)};
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }
}

/*
 * Specializes StaticGSI for byte inner keys: values move to and from int by plain casts, and a key
 * serializes to exactly one byte.
 */
namespace Obravel.Storage
{
    public abstract class ByteStaticGSI<TR> : StaticGSI<byte, TR>
        where TR : GridRowStorageItem
    {
        protected override int Convert(byte i)
        {
            return i;
        }

        protected override byte Convert(int i)
        {
            return (byte) i;
        }

        protected override byte[] Parse(byte innerKey)
        {
            return new[] { innerKey };
        }

        protected override byte Parse(string innerKey)
        {
            return byte.Parse(innerKey);
        }

        /// <summary>
        /// Keeps only the low 8 bits in the default unchecked context, so 511 becomes 255.
        /// </summary>
        protected override byte Parse(long innerKey)
        {
            return (byte)innerKey;
        }
    }
}

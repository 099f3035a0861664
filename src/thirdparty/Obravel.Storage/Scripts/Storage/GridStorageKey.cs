/*
 * Storage key whose typed inner key is rebuilt from the packed long through a supplied function,
 * and which also records an inner key length.
 */
using System;
using Obravel.Extentions;

namespace Obravel.Storage
{
    public class GridStorageKey<T> : StorageKey<T>
        where T : struct
    {
        private readonly byte _innerKeyLength;
        private readonly Func<long, T> _innerKeyFunc;

        protected GridStorageKey()
        {
        }

        protected GridStorageKey(params byte[] bytes) : base(bytes)
        {
        }

        public GridStorageKey(byte innerKeyLength, Func<long, T> innerKeyFunc, byte outerKey, params byte[] bytes)
            : base(outerKey, bytes)
        {
            _innerKeyLength = innerKeyLength;
            _innerKeyFunc = innerKeyFunc;
        }

        public virtual byte GridPrimaryKeyLength {
            get { return _innerKeyLength; }
        }

        public override string ToViewString()
        {
            return GetInnerKey.ToString();
        }

        protected override T GetInnerKey
        {
            // Shifting out the low byte drops the outer key: on a little-endian platform bytes [5,
            // 3, 1] pack to 0x010305, and 0x010305 >> 8 gives 0x0103, or 259.
            get { return _innerKeyFunc(Key >> 8); }
        }
    }
}

/*
 * Stores a grid of rows, where a grid key byte plus a typed inner key addresses each row. The
 * non-generic base lets callers that do not know the key type reach rows by StorageKey. The
 * generic subclass turns each typed inner key into a GridStorageKey and loads the row through
 * Storage.Get. Values is built once under a lock and then cached, and BaseValues is built from
 * Values and cached as well. EnumerableValues uses the cached dictionary when it exists and
 * otherwise reads rows from storage on each enumeration.
 */
using System;
using System.Collections.Generic;

namespace Obravel.Storage
{
    public abstract class GridStorageItem : BaseStorageItem
    {
        public abstract byte GridKey { get; }

        public abstract int Count { get; }

        public abstract Type ValueType { get; }

        public abstract StorageKey GetInnerStorageKey(string key);

        public abstract StorageKey GetInnerStorageKey(long key);

        public abstract byte InnerGridPrimaryKeyLength { get; }

        public abstract IEnumerable<StorageKey> BaseInnerKeys { get; }

        public abstract IDictionary<StorageKey, GridRowStorageItem> BaseValues { get; }

        public virtual bool IsDynamic {
            get { return false; }
        }

        public virtual bool IsStatic {
            get { return false; }
        }
    }

    public abstract class GridStorageItem<T, TR> : GridStorageItem 
		where T : struct
        where TR : GridRowStorageItem
    {
        protected abstract IEnumerable<T> InnerKeys { get; }

        protected abstract byte[] Parse(T innerKey);

        protected abstract T Parse(string innerKey);

        protected abstract T Parse(long innerKey);

        private IDictionary<T, TR> _values;

        public IEnumerable<T> Keys
        {
            get { return InnerKeys; }
        }

        public IDictionary<T, TR> Values
        {
            get
            {
                // This is a double check: the outer test skips the lock once the dictionary is
                // cached, and the inner test stops a thread that waited on the lock from building
                // it a second time.
                if (_values == null)
                {
                    lock (_lockObj)
                    {
                        if (_values == null)
                        {
                            // Count sets the initial capacity. Keys equal to default(T) are
                            // skipped, so with T as int an inner key of 0 gets no entry. Add
                            // throws if InnerKeys yields the same key twice.
                            var values = new Dictionary<T, TR>(Count);

                            foreach (var innerKey in InnerKeys)
                            {
                                if(innerKey.Equals(default(T)))
                                {
                                    continue;
                                }
                                values.Add(innerKey, Get(innerKey));
                            }
                            _values = values;
                        }
                    }
                }
                return _values;
            }
        }

        public override StorageKey GetInnerStorageKey(string key)
        {
            return GetStorageKey(key);
        }

        public override StorageKey GetInnerStorageKey(long key)
        {
            return GetStorageKey(key);
        }

        public override byte InnerGridPrimaryKeyLength
        {
            // Every row key built here uses a primary key length of 1 unless a subclass overrides
            // this.
            get { return 1; }
        }

        public override IEnumerable<StorageKey> BaseInnerKeys
        {
            get
            {
                foreach (var innerKey in InnerKeys)
                {
                    yield return GetStorageKey(innerKey);
                }
            }
        }

        private Dictionary<StorageKey, GridRowStorageItem> _baseValues;

        public override IDictionary<StorageKey, GridRowStorageItem> BaseValues
        {
            get {
                if (_baseValues != null)
                {
                    return _baseValues;
                }

                // Reading Values here builds the locked cache if it does not exist yet. Each typed
                // key is then turned back into a StorageKey so that callers without T can look up
                // rows.
                var baseValues = new Dictionary<StorageKey, GridRowStorageItem>(Values.Count);
                foreach (var kv in Values)
                {
                    baseValues.Add(GetStorageKey(kv.Key), kv.Value);
                }
                _baseValues = baseValues;
                return baseValues;
            }
        }

        public override Type ValueType { get { return typeof(TR); } }

        public IEnumerable<KeyValuePair<T, TR>> EnumerableValues
        {
            get
            {
                // Until Values has been read, each enumeration walks InnerKeys again and reads
                // every row from storage, including default(T) keys, which Values leaves out.
                return _values ?? _enumerableValues;
            }
        }

        private IEnumerable<KeyValuePair<T, TR>> _enumerableValues
        {
            get
            {
                foreach (var key in InnerKeys)
                {
                    yield return new KeyValuePair<T, TR>(key, Get(key));
                }
            }
        }

        public bool ContainsInnerKey(T innerKey)
        {
            // This scans InnerKeys in order on each call and does not use the cached Values.
            foreach (var key in InnerKeys)
            {
                if(key.Equals(innerKey))
                {
                    return true;
                }
            }
            return false;
        }

        public TR Get(T key)
        {
            // The storage key is built from the given key alone, without checking that the key
            // appears in InnerKeys.
            return Storage.Get<TR>(GetStorageKey(key));
        }

        public TR Get(string key)
        {
            return Storage.Get<TR>(GetStorageKey(key));
        }

        private GridStorageKey<T> GetStorageKey(T innerKey)
        {
            // The key is given the primary key length, a Parse overload as a delegate, the grid
            // key, and the bytes that Parse(innerKey) produces for this inner key.
            return new GridStorageKey<T>(InnerGridPrimaryKeyLength, Parse, GridKey, Parse(innerKey));
        }

        private GridStorageKey<T> GetStorageKey(string innerKey)
        {
            // String and long keys are first parsed into T, so every route builds its key through
            // the same T overload.
            return GetStorageKey(Parse(innerKey));
        }

        private GridStorageKey<T> GetStorageKey(long innerKey)
        {
            return GetStorageKey(Parse(innerKey));
        }

        /// <summary>
        /// The lock only guards the first build of _values.
        /// </summary>
        private readonly object _lockObj = new object();
    }
}

/*
 * Static entry point for loading, caching and writing storage items, plus the key type that
 * addresses them. Init must set InstanceCache, Persistence and the logger first, since their
 * getters throw when unset. Get resolves a version, returns a cached instance for that key and
 * version when one exists, and otherwise creates the item by reflection, fills it from persisted
 * bytes or from its defaults, and caches it. StorageKey packs up to eight bytes into one long and
 * compares keys by that long.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Logger;

namespace Obravel.Storage
{
    public class Storage
    {
        /// <summary>
        /// Per-thread: each thread starts at 0, and Get logs an error for 0 but carries on; Set
        /// also writes under this value.
        /// </summary>
        [ThreadStatic]
        public static int Version;

        /// <summary>
        /// Per-thread language used by GetLocalized when no code is passed; null on a thread that
        /// never set it.
        /// </summary>
        [ThreadStatic]
        public static string Language;

        private static IStoragePersistence _persistence;

        public static IStoragePersistence Persistence {
            get {
                if (_persistence == null) 
                    throw new Exception("Storage: Persistence not set.");
                return _persistence;
            }
            set { _persistence = value; }
        }

        private static IStorageInstanceCache _instanceCache;

        public static IStorageInstanceCache InstanceCache {
            get {
                if (_instanceCache == null) 
                    throw new Exception("Storage: InstanceCache not set.");
                return _instanceCache;
            }
            set { _instanceCache = value; }
        }

        public Storage()
        {
            
        }

        /// <summary>
        /// Static and shared by all threads, unlike Version and Language; maps a grid type to the
        /// key built from its GridKey.
        /// </summary>
        private static Dictionary<Type, StorageKey> _gridKeyCache = new Dictionary<Type, StorageKey>();
        public static T GetGrid<T>() where T : GridStorageItem
        {
            StorageKey key;
            // The first call per type creates a throwaway instance through its public
            // parameterless constructor just to read GridKey; later calls reuse the cached key.
            if (!_gridKeyCache.TryGetValue(typeof (T), out key))
            {
                var instance = Activator.CreateInstance<T>();
                var gridKey = instance.GridKey;
                key = new StorageKey(gridKey);
                _gridKeyCache.Add(typeof (T), key);
            }
            return Get<T>(key);
        }

        public static GridStorageItem GetGrid(Type t, int? version)
        {
            StorageKey key;
            if (!_gridKeyCache.TryGetValue(t, out key))
            {
                var instance = (GridStorageItem)Activator.CreateInstance(t);
                var gridKey = instance.GridKey;
                key = new StorageKey(gridKey);
                _gridKeyCache.Add(t, key);
            }
            return (GridStorageItem) Get(key, t, version);
        }

        public static T GetGrid<T>(byte gridKey) where T : GridStorageItem
        {
            return Get<T>(new StorageKey(gridKey));
        }

        public static T Get<T>(StorageKey key, int? version = null) where T : BaseStorageItem
        {
            return (T) Get(key, typeof (T), version);
        }

        public static BaseStorageItem Get(StorageKey key, Type t, int? version = null)
        {
            // Only concrete BaseStorageItem subclasses pass, since the type is later created with
            // Activator.
            if (!t.IsSubclassOf(typeof(BaseStorageItem)))
            {
                throw new ArgumentException("Type must inherit from 'BaseStorageItem'.", "t");
            }
            if (t.IsAbstract)
            {
                throw new ArgumentException("Type can't be abstract.", "t");
            }

            if (Version == 0)
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Storage thread version not set.");
            }
            // Null or 0 means no explicit version, so persistence resolves one from the key and
            // the thread's Version.
            if (!version.HasValue || version.GetValueOrDefault() == 0)
            {
                version = Persistence.GetVersion(key, Version);
            }

            BaseStorageItem storageItem;
            if (InstanceCache.TryGetInstance(key, version.Value, out storageItem))
            {
                return storageItem;
            }

            if (StorageLog.Logger.ShouldLog(LogLevel.Debug))
            {
                StorageLog.Logger.d("Storage Get instantiate: {0}, version = {1}, storageVersion = {2}", key.ToStringFull(), version, Version);;
            }

            var v = (BaseStorageItem) Activator.CreateInstance(t);
            // Trace: with version 5, bytes for 5 are loaded; a successful Init caches and returns
            // the item, while a failed one logs and falls through to defaults, which are then
            // returned without caching. A resolved version of 0 skips loading and caches the
            // default-filled item under 0.
            if (version.GetValueOrDefault() != 0 || !version.HasValue)
            {
                var bytes = Persistence.LoadKey(key, version.Value);
                if (v.Init(key, bytes))
                {
                    return InstanceCache.Add(key, version.Value, v);
                }
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Storage can't instantiate<{3}>: {0}, version = {1}, value = [{2}].", key.ToStringFull(), version, bytes, t.Name);
            }
            v.Init(key, v.GetDefaultValues.ToArray());
            if (version.GetValueOrDefault() == 0 && version.HasValue)
            {
                return InstanceCache.Add(key, version.Value, v);
            }
            return v;
        }

        /// <summary>
        /// Sets all three static dependencies; it must run before any Get, Set, Remove or Clear.
        /// </summary>
        public static void Init(IStorageInstanceCache storageInstanceCache, IStoragePersistence storagePersistence, ILog log)
        {
            InstanceCache = storageInstanceCache;
            Persistence = storagePersistence;
            StorageLog.Logger = log;
        }

        /// <summary>
        /// Writes only to persistence, under the thread's Version; the instance cache is left as it
        /// is.
        /// </summary>
        public static void Set(StorageKey key, byte[] bytes)
        {
            Persistence.SaveKey(key, Version, bytes);
        }

        public static void Set(IDictionary<long, object> updated)
        {
            foreach (var toUpdate in updated)
            {
                // Each value must be a byte array; any other value makes the cast throw
                // InvalidCastException.
                Set(new StorageKey(toUpdate.Key), (byte[]) toUpdate.Value);
            }
        }

        public static void Set(IDictionary<long, byte[]> updated)
        {
            foreach (var toUpdate in updated)
            {
                Set(new StorageKey(toUpdate.Key), toUpdate.Value);
            }
        }

        public static void Remove(IEnumerable<long> keys)
        {
            // Each key is dropped from the instance cache before it is removed from persistence.
            foreach (var l in keys)
            {
                var sKey = new StorageKey(l);
                InstanceCache.TryRemove(sKey);
                Persistence.Remove(sKey);
            }
        }

        public static void Clear()
        {
            InstanceCache.Clear();
            Persistence.Clear();
        }
    }

    public class StorageKey
    {
        /// <summary>
        /// Key and Bytes each derive lazily from the other, so whichever a constructor sets is the
        /// source and the other is computed on first read.
        /// </summary>
        private long? _key;
        public long Key
        {
            get { return (_key = _key ?? BytesToKey(Bytes)).Value; }
            private set { _key = value; }
        }

        private byte[] _b;

        private byte[] Bytes
        {
            get { return _b = _b ?? KeyToBytes(Key); }
            set { _b = value; }
        }

        public StorageKey(long key)
        {
            Key = key;
        }

        public StorageKey(params byte[] bytes)
        {
            Bytes = bytes;
        }

        /// <summary>
        /// The outer key becomes byte 0, the lowest byte of the packed Key on little-endian
        /// platforms.
        /// </summary>
        public StorageKey(byte outerKey, params byte[] bytes)
        {
            Bytes = new byte[1 + bytes.Length];
            Bytes[0] = outerKey;
            for (var i = 1; i < Bytes.Length; i++)
            {
                Bytes[i] = bytes[i - 1];
            }
        }

        public StorageKey(StorageKey key, params byte[] bytes)
        {
            // Reads the parent's Bytes, which may have been derived from its Key with high zero
            // bytes trimmed.
            var l = key.Bytes.Length;
            Bytes = new byte[l + bytes.Length];
            for (var i = 0; i < l; i++)
            {
                Bytes[i] = key.Bytes[i];
            }
            for (var i = 0; i < bytes.Length; i++)
            {
                Bytes[l + i] = bytes[i];
            }
        }

        private static long BytesToKey(byte[] bytes)
        {
            // More than eight bytes cannot fit in a long and throw; fewer are padded with zeros at
            // the high end.
            if (bytes.Length > 8)
            {
                throw new Exception("Length more 8 it is " + bytes.Length);
            }
            byte[] bytes8;
            if (bytes.Length < 8)
            {
                bytes8 = new byte[8];
                for (var i = 0; i < 8; i++)
                {
                    bytes8[i] = i >= bytes.Length ? (byte) 0 : bytes[i];
                }
            }
            else
            {
                bytes8 = bytes;
            }
            // BitConverter uses the machine's byte order; on little-endian hardware [5, 3, 1]
            // becomes 0x010305, which is 66309.
            return BitConverter.ToInt64(bytes8, 0);
        }

        /// <summary>
        /// Scans from the highest byte and skips zeros until the first non-zero one, then reverses
        /// back to low-first order: 66309 gives [5, 3, 1], 0 gives an empty array, and interior
        /// zeros stay.
        /// </summary>
        private static byte[] KeyToBytes(long key)
        {
            var bytes = BitConverter.GetBytes(key);
            var list = new List<byte>();
            var addMode = false;
            for (var i = bytes.Length - 1; i >= 0; i--)
            {
                if (!addMode && bytes[i] == 0)
                {
                    continue;
                }
                addMode = true;
                list.Add(bytes[i]);
            }
            list.Reverse();
            return list.ToArray();
        }

        /// <summary>
        /// Only the packed long counts, so bytes [5] and [5, 0] make equal keys.
        /// </summary>
        protected bool Equals(StorageKey other)
        {
            return Key == other.Key;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly, so a LocalizedSK and a plain StorageKey with
            // the same Key are unequal even though their hash codes agree.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((StorageKey) obj);
        }

        public override String ToString()
        {
            return Key.ToString();
        }

        public virtual String ToViewString()
        {
            return ToString();
        }

        /// <summary>
        /// Lists the bytes after the packed value, e.g. "Key = 66309, bytes=[5, 3, 1]"; a key built
        /// from 0 has no bytes.
        /// </summary>
        public string ToStringFull()
        {
            if (Bytes.Length == 0)
            {
                return string.Format("Key = {0}, bytes=[]", Key);
            }
            var s = new System.Text.StringBuilder (Bytes[0].ToString());
            for (var i = 1; i < Bytes.Length; i++)
            {
                s.AppendFormat(", {0}", Bytes[i]);
            }
            return string.Format("Key = {0}, bytes=[{1}]", Key, s);
        }

        /// <summary>
        /// Throws NotSupportedException unless a subclass overrides it, as StorageKey&lt;T&gt; does
        /// by boxing GetInnerKey.
        /// </summary>
        public virtual object InnerKey { get { throw new NotSupportedException(); } }
    }

    public abstract class StorageKey<T> : StorageKey
        where T : struct
    {
        protected abstract T GetInnerKey { get; }

        protected StorageKey(long key) : base(key)
        {
        }

        protected StorageKey(params byte[] bytes) : base(bytes)
        {
        }

        protected StorageKey(StorageKey key, params byte[] bytes) : base(key, bytes)
        {
        }

        protected StorageKey(byte outerKey, params byte[] bytes) : base(outerKey, bytes)
        {
        }

        public override object InnerKey { get { return GetInnerKey; } }
    }

    /// <summary>
    /// The logger getter throws until Storage.Init or a direct assignment sets it.
    /// </summary>
    public static class StorageLog
	{
        private static ILog _logger;

        public static ILog Logger {
			get {
				if (_logger == null)
					throw new Exception("Log: Logger not set");
				return _logger;
			}
			set {
				_logger = value;
			}
		}
	}
}

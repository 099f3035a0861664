/*
 * Keeps item instances in memory under a string made of the storage key, a dot and the version, so
 * several versions of one key can be cached side by side. TryRemove drops every version of a key
 * at once.
 */
using System;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageClient
{
    public class StorageInstanceCache : IStorageInstanceCache
    {
        private Dictionary<string, BaseStorageItem> _data = new Dictionary<string, BaseStorageItem>();

        public bool TryGetInstance(StorageKey key, int version, out BaseStorageItem obj)
        {
            return _data.TryGetValue(key + "." + version, out obj);
        }

        public BaseStorageItem Add(StorageKey key, int version, BaseStorageItem item)
        {
            // Dictionary.Add throws ArgumentException if this key and version are already cached,
            // so an existing entry is never replaced.
            _data.Add(key + "." + version, item);
            return item;
        }

        public bool TryRemove(StorageKey key)
        {
            var prefix = key + ".";
            var matches = new List<string>();
            // Matches are collected first and removed afterwards, because changing the dictionary
            // while its keys are being enumerated throws.
            foreach (var k in _data.Keys)
            {
                int v;
                // The text after the prefix must parse as an int, so an entry whose remainder is,
                // say, "1.2" is kept.
                if (k.StartsWith(prefix, StringComparison.Ordinal) && int.TryParse(k.Substring(prefix.Length), out v))
                {
                    matches.Add(k);
                }
            }
            if (matches.Count == 0)
            {
                return false;
            }
            foreach (var k in matches)
            {
                _data.Remove(k);
            }
            return true;
        }

        public void Clear()
        {
            _data.Clear();
        }
    }
}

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
            _data.Add(key + "." + version, item);
            return item;
        }

        public bool TryRemove(StorageKey key)
        {
            if (!_data.ContainsKey(key.ToString()))
            {
                return false;
            }
            _data.Remove(key.ToString());
            return true;
        }

        public void Clear()
        {
            _data.Clear();
        }
    }
}

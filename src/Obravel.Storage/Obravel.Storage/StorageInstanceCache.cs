namespace Obravel.Storage
{
    public interface IStorageInstanceCache
    {
        bool TryGetInstance(StorageKey key, int version, out BaseStorageItem obj);
        /// <summary>
        /// adds object to cache with persisting data and returns object of given type from cache
        /// </summary>
        BaseStorageItem Add(StorageKey key, int version, BaseStorageItem item);

        bool TryRemove(StorageKey key);

        /// <summary>
        /// forces cache to clear.
        /// </summary>
        void Clear();
    }
}

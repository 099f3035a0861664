/*
 * Builds a storage key from a StorageKeyType enum value.
 */
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels
{
    public class SimpleStorageKey : StorageKey
    {
        /// <summary>
        /// The cast to byte keeps only the low eight bits, so the resulting long key always lies
        /// between 0 and 255.
        /// </summary>
        public SimpleStorageKey(StorageKeyType storageKey) : base((long)(byte)storageKey)
        {
        }
    }
}

/*
 * Keeps a key-to-bytes store in memory and persists it with BinaryFormatter to a file under the
 * app's persistent data folder, using a copy bundled in Resources as the seed. All state is
 * static, so every instance shares one StorageData. Load must run first: the key methods read the
 * dictionary through a getter with no null check. Edits made with SaveKey, Remove or Clear stay in
 * memory until Save rewrites the whole file, and only Clear calls Save itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;

namespace Common.Models.StorageClient
{
    public class StorageFilePersistence : IStoragePersistence
    {
        /// <summary>
        /// Resolves to persistentDataPath/Storage, and FullPath places StorageData.prey inside it.
        /// </summary>
        public static readonly string DataPath = Path.Combine(Application.persistentDataPath, "Storage");
        public static string ResourceFolderName = "OfflineStorage";
        /// <summary>
        /// Computed once when the type initializes, from OfflineStorage/StorageData and with no
        /// extension, because Resources.Load takes extensionless paths. Later assignments to
        /// ResourceFolderName do not change it.
        /// </summary>
        public static readonly string ResourcePath = Path.Combine(ResourceFolderName, DataName);

        public const string DataExt = ".bytes";
        public const string DataName = "StorageData";

        public static readonly string FullPath = Path.Combine(DataPath, DataName + ".prey");

        /// <summary>
        /// Shared by every instance and set only by Load. Until Load runs it is null, and any
        /// access through Dictionary then throws.
        /// </summary>
        private static StorageData _storageData;

        /// <summary>
        /// Save takes ObjectLock then ReadWriteLock, while Load takes only ObjectLock. Any new code
        /// that needs both locks must take them in that same order.
        /// </summary>
        private static readonly object ObjectLock = new object();
        private static readonly object ReadWriteLock = new object();

        /// <summary>
        /// Returns 0 instead of throwing when Load has not run or the loaded data has no Storage
        /// dictionary.
        /// </summary>
        public static int StorageDictionaryVersion
        {
            get
            {
                if (_storageData == null || _storageData.Storage == null)
                {
                    Log.w("[StorageFilePersistance] Can't get the dictinary version - it's null");
                    return 0;
                }

                return _storageData.Version;
            }
        }

        public static void UpdateDictionaryVersion(int version)
        {
            if (_storageData == null || _storageData.Storage == null)
            {
                Debug.LogWarning("[StorageFilePersistance] Can't update the dictinary version - it's null");
                return;
            }

            _storageData.Version = version;
        }

        private static IDictionary<long, byte[]> Dictionary
        {
            get
            {
                return _storageData.Storage;
            }
        }

        /// <summary>
        /// The version argument is ignored, and a missing key gives null rather than an exception.
        /// </summary>
        public byte[] LoadKey(StorageKey key, int version)
        {
            lock (ReadWriteLock)
            {
                return !Dictionary.ContainsKey(key.Key) ? null : Dictionary[key.Key];
            }
        }

        public void SaveKey(StorageKey key, int version, byte[] data)
        {
            // Null data is stored as an empty array, so LoadKey can return null only for keys that
            // are absent.
            data = data ?? new byte[] { };
            lock (ReadWriteLock)
            {
                if (Dictionary.ContainsKey(key.Key))
                {
                    Dictionary[key.Key] = data;
                }
                else
                {
                    Dictionary.Add(key.Key, data);
                }
            }
        }

        public void Remove(StorageKey key)
        {
            lock (ReadWriteLock)
            {
                if (Dictionary.ContainsKey(key.Key))
                {
                    Dictionary.Remove(key.Key);
                }
            }
        }

        /// <summary>
        /// Empties the shared dictionary and then writes the empty store straight to disk, unlike
        /// SaveKey and Remove.
        /// </summary>
        public void Clear()
        {
            lock (ReadWriteLock)
            {
                Dictionary.Clear();
            }
            Save();
        }

        public void Save()
        {
            // Creates the folder even when there is nothing to write. If _storageData is null, the
            // method returns without touching the file.
            Directory.CreateDirectory(DataPath);
            if (_storageData == null) return;
            lock (ObjectLock)
            {
                lock (ReadWriteLock)
                {
                    // File.Create truncates the existing file before serialization starts. A
                    // serializer exception is logged here and not rethrown.
                    using (var fs = File.Create(FullPath))
                    {
                        try
                        {
                            var bf = new BinaryFormatter();
                            bf.Serialize(fs, _storageData);
                        }
                        catch (Exception ex)
                        {
                            LogWriter.currentLogWritter.WriteLog("Binary formatter error local data storage saving", ex.Message, LogType.Error);
                        }
                    }
                }
            }
        }

        public void Load()
        {
            lock (ObjectLock)
            {
                if (!Directory.Exists(DataPath))
                {
                    Directory.CreateDirectory(DataPath);
                }

                // The bundled copy is loaded first and acts as the fallback. If the disk file
                // later fails to deserialize, _storageData keeps this copy.
                _storageData = GetOfflineStorage();

                if (!File.Exists(FullPath))
                {
                    // On first run, the bundled seed is written to disk so that later loads read
                    // the local file.
                    if (_storageData != null) Save();
                }
                else
                {
                    using (var fs = File.Open(FullPath, FileMode.Open))
                    {
                        try
                        {
                            var bf = new BinaryFormatter();
                            var data = (StorageData)bf.Deserialize(fs);

                            _storageData = data;
                            if (_storageData != null) Log.w("[StorageFilePersistence] Local data storage loaded successfully version - " + _storageData.Version);
                        }
                        catch (Exception ex)
                        {
                            LogWriter.currentLogWritter.WriteLog("Binary formatter error local data storage loading", ex.Message, LogType.Error);
                            Log.e("[StorageFIlePersistence] Failed to load local data storage ");
                        }
                    }
                }

                // Only when both the bundled resource and the disk file produce nothing does the
                // store start empty.
                if (_storageData == null)
                {
                    _storageData = new StorageData();
                    Log.e("[StorageFIlePersistence] Fail to load ANY storage creating a new one");
                }
            }
        }

        /// <summary>
        /// Ignores the key and echoes the caller's version back.
        /// </summary>
        public int GetVersion(StorageKey key, int version)
        {
            return version;
        }

        /// <summary>
        /// Returns null when the TextAsset is not found or cannot be deserialized, and logs in both
        /// cases.
        /// </summary>
        public static StorageData GetOfflineStorage()
        {
            var assetFile = Resources.Load(ResourcePath, typeof(TextAsset)) as TextAsset;
            if (assetFile == null)
            {
                Log.e("[StorageFilePersistence] Failed to load offline storage");
                LogWriter.currentLogWritter.WriteLog("Binary formatter error offline storage loading", "Not found in resources", LogType.Warning);
                return null;
            }

            using (var fileMemoryStream = new MemoryStream(assetFile.bytes))
            {
                try
                {
                    var bf = new BinaryFormatter();
                    var offlineData = (StorageData)bf.Deserialize(fileMemoryStream);
                    if (offlineData != null) Log.w("[StorageFilePersistence] Offline storage loaded successfully version - " + offlineData.Version);
                    return offlineData;
                }
                catch (Exception ex)
                {
                    LogWriter.currentLogWritter.WriteLog("Binary formatter error offline storage loading", ex.Message, LogType.Error);
                    Log.e("[StorageFIlePersistence] Failed to load offline storage got exception");
                }
            }
            return null;
        }
    }
}

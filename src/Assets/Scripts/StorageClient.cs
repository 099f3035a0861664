/*
 * Keeps the local storage dictionary in step with a copy downloaded from the server. Initialize
 * loads the on-disk file and hands it, a StorageInstanceCache and a logger to Storage.
 * SyncWithServer downloads the dictionary, reads its version from the response's file name,
 * deserializes it through a binder limited to a few types, stores it, saves it to disk and clears
 * the instance cache. The version lives in the file persistence, is mirrored into Storage and also
 * selects the request URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UniRx;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;
using Common.Models.StorageClient;

public static class StorageClient
{
    #region Constants

    public static string storageAdress { get { return PhotonSettings.GetPhotonServerSettings().StorageURL; } }

    private static readonly string storageVersionUri = "version={0}";

    #endregion

    public enum SyncedClientData
    {
        TutorialHash = 1
    }

    /// <summary>
    /// One file persistence instance is shared by Initialize, by Storage through Init, and by the
    /// save after each successful sync.
    /// </summary>
    private static readonly StorageFilePersistence _filePersistence = new StorageFilePersistence();

    /// <summary>
    /// Limits BinaryFormatter to the types a Dictionary&lt;long, byte[]&gt; payload needs. Any
    /// other type, or a name that doesn't resolve, throws SerializationException; the sync handler
    /// catches it and counts it as a failed try.
    /// </summary>
    private sealed class StorageDictionaryBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type != null &&
                (type == typeof(Dictionary<long, byte[]>) ||
                 type == typeof(KeyValuePair<long, byte[]>[]) ||
                 type == typeof(KeyValuePair<long, byte[]>) ||
                 type == typeof(byte[]) ||
                 type == typeof(long) ||
                 type == EqualityComparer<long>.Default.GetType()))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in storage data: " + typeName);
        }
    }

    private static bool _initialized = false;

    /// <summary>
    /// Counts failed attempts within the current sync; SyncWithServer enforces the limit.
    /// </summary>
    private static int syncTriesCount = 0;

    public static string StorageRequestUri
    {
        get
        {
            // The version fragment is appended with nothing inserted between it and the address.
            // For example, Version 7 gives the address followed directly by "version=7", while
            // Version 0 gives the bare address.
            return Version == 0 ? storageAdress : storageAdress + string.Format(storageVersionUri, Version);
        }
    }

    public static bool SyncedWithServer { get; private set; }

    public static int Version
    {
        get { return StorageFilePersistence.StorageDictionaryVersion; }
        // Setting writes the value both to the file persistence and to Storage, so the two agree.
        set
        {
            StorageFilePersistence.UpdateDictionaryVersion(value);
            Storage.Version = value;
        }
    }

    public static void Initialize()
    {
        // Repeat calls do nothing, so Storage.Init runs at most once per process.
        if (!_initialized)
        {
            // The file is loaded before Version is read and passed to Storage.
            _filePersistence.Load();
            Storage.Version = Version;
            Storage.Init(new StorageInstanceCache(), _filePersistence, new CustomLogger(LogLevel.Delivered));
            _initialized = true;
        }
    }

    public static bool HasLocalData()
    {
        return File.Exists(StorageFilePersistence.FullPath);
    }

    public static void DeleteLocalData()
    {
        if (HasLocalData())
            File.Delete(StorageFilePersistence.FullPath);
        // Resetting the version to 0 makes the next sync request the unversioned address.
        Version = 0;
    }

    public static void SyncWithServer(Action completeSyncAction, Action failSyncAction, Action preserializeAction, UniRx.IProgress<float> gettingProgress, bool resetTries = true)
    {
        // Outside callers start with a fresh count, while the recursive retries pass false so the
        // count keeps growing.
        if (resetTries)
            syncTriesCount = 0;

        // The count starts at 0 and rises once per failed attempt. Calls at 0, 1 and 2 send
        // requests and the call at 3 gives up, so at most three requests go out per sync.
        if (syncTriesCount > 2)
        {
            Log.e("[StorageClient] Sync tries count tries exceed the limit");
            gettingProgress.Report(0);
            failSyncAction();
            return;
        }

        Log.w("[StorageClient] Syncing with request url - " + StorageRequestUri);

        var requestUri = StorageRequestUri;
        var headers = new Dictionary<string, string>();
        headers.Add("Accept-Encoding", "gzip");

        // Each CatchIgnore ends the sequence after its handler runs, so the Subscribe callback
        // runs only for a response that arrived within 15 seconds without error. A timeout fails
        // at once with no retry, and a WWW error retries.
        ObservableWWW.GetWWW(requestUri, headers, gettingProgress, preserializeAction)
            .Timeout(TimeSpan.FromSeconds(15))
            .CatchIgnore((TimeoutException exception) =>
            {
                Log.e("[StorageClient] Sync timeout");
                LogWriter.currentLogWritter.WriteLog("Storage client", "Request timeout", LogType.Error);
                gettingProgress.Report(0);
                failSyncAction.Invoke();
            })
            .CatchIgnore((WWWErrorException ex) =>
            {
                Log.e("[StorageClient] Error sync - " + (ex == null ? string.Empty : ex.RawErrorMessage));

                if (ex != null && ex.HasResponse)
                {
                    Log.e("[GetStatus] Status code - " + ex.StatusCode);
                }

                syncTriesCount++;

                SyncWithServer(completeSyncAction, failSyncAction, preserializeAction, gettingProgress, false);
            })
            .CatchIgnore((Exception exception) =>
            {
                Log.e("[StorageClient] Sync exception: " + (exception == null ? string.Empty : exception.Message));
            })
            .Subscribe((www) =>
            {
                const string fileNamePatten = "filename=";

                // Defaults to the current version, so if the header can't be parsed the new data
                // is still applied under the old version number.
                int loadedVersion = Version;

                if (www.bytes.Length > 0)
                {
                    if (www.responseHeaders != null && www.responseHeaders.ContainsKey("CONTENT-DISPOSITION"))
                    {
                        string contentDisposition = www.responseHeaders["CONTENT-DISPOSITION"];
                        int fileNameIndex = contentDisposition.IndexOf(fileNamePatten, StringComparison.Ordinal);
                        if (fileNameIndex >= 0)
                        {
                            int extensionIndex = contentDisposition.IndexOf(".prey", fileNameIndex, StringComparison.Ordinal);
                            if (extensionIndex >= 0)
                            {
                                int startIndex = fileNameIndex + fileNamePatten.Length;
                                // For a header containing "filename=data-12.prey", this takes
                                // "data-12", which splits into "data" and "12", and 12 becomes the
                                // loaded version.
                                string fileName = contentDisposition.Substring(startIndex, extensionIndex - startIndex);
                                string[] versions = fileName.Split('-');
                                if (versions.Length > 1)
                                {
                                    if (!int.TryParse(versions[1], out loadedVersion))
                                    {
                                        Log.e("[StorageClient] Can't parse new storage version from response");
                                    }
                                }
                                else
                                {
                                    Log.e("[StorageClient] Can't split versions from response");
                                }
                            }
                            else
                            {
                                Log.e("[StorageClient] Didn't find .prey signature");
                            }
                        }
                        else
                        {
                            Log.e("[StorageClient] Didn't find " + fileNamePatten + " signature");
                        }
                    }
                    else
                    {
                        Log.e("[StorageClient] Didn't find CONTENT-DISPOSITION key in headers");
                    }

                    Log.w("[StorageClient] Updating storage from version {0} to {1} with bytes count {2}", Version, loadedVersion, www.bytes.Length);

                    using (var fileMemoryStream = new MemoryStream(www.bytes))
                    {
                        try
                        {
                            var bf = new BinaryFormatter();
                            bf.Binder = new StorageDictionaryBinder();
                            // A payload with a different top-level type fails this cast and
                            // reaches the catch block in the same way as a binder rejection.
                            var newDictionary = (Dictionary<long, byte[]>)bf.Deserialize(fileMemoryStream);

                            // The dictionary is stored first, then the version, then the file is
                            // saved. The instance cache is cleared last, so instances cached
                            // before the update are dropped.
                            Storage.Set(newDictionary);

                            Version = loadedVersion;

                            _filePersistence.Save();
                            Storage.InstanceCache.Clear();
                        }
                        catch (Exception ex)
                        {
                            Log.e("[StorageClient] Binary formatter error server parsing: " + ex.Message);
                            LogWriter.currentLogWritter.WriteLog("Binary formatter error server storage loading", ex.Message, LogType.Error);
                            // A corrupt or rejected payload counts as a failed try and is retried
                            // under the same limit as network errors.
                            syncTriesCount++;
                            SyncWithServer(completeSyncAction, failSyncAction, preserializeAction, gettingProgress, false);
                            return;
                        }
                    }
                }
                else
                {
                    // An empty body leaves the data and the version unchanged and still counts as
                    // a completed sync.
                    Log.w("[StorageClient] Didn't receive any storage data");
                }

                if (completeSyncAction != null) completeSyncAction();
            });
    }
}

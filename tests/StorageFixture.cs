// Storage joined as the game joins it (CustomLibrary.Init, Storage.Init, Version and Language on the test's thread), over the game's
// PlayerPrefs persistence in a temporary folder; tables are written through their own row classes and Storage.Set.
using System;
using System.IO;
using System.Linq;
using Common.ByteParser;
using Common.Models.StorageClient;
using Obravel.Logger;
using Obravel.Storage;
using UnityEngine;
using Xunit;

public abstract class StorageFixture : IDisposable
{
    /// <summary>
    /// This is captured before the constructor changes it, so Dispose can hand the next test the
    /// path it found.
    /// </summary>
    private readonly string _oldDataPath = Player.PersistentDataPath;
    /// <summary>
    /// A fresh Guid per fixture keeps player prefs saved by earlier tests out of this one.
    /// </summary>
    private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "mma-tests-" + Guid.NewGuid().ToString("N"));

    protected StorageFixture()
    {
        // This is set before any storage call, so whatever the persistence writes lands in the
        // temporary folder.
        Player.PersistentDataPath = _dataPath;
        CustomLibrary.Init();
        Storage.Init(new StorageInstanceCache(), new StoragePlayerPrefsPersistence(), new CustomLogger(LogLevel.Delivered));
        // Version and Language hold only for this thread. Another thread reads no rows (see
        // NothingIsReadWithoutTheThreadsStorageVersion).
        Storage.Version = 1;
        Storage.Language = "EN";
    }

    public void Dispose()
    {
        Player.PersistentDataPath = _oldDataPath;
        // The folder may never have been created if nothing was saved.
        if (Directory.Exists(_dataPath))
            Directory.Delete(_dataPath, true);
    }

    // A table's own fields (a static table's row count first); null or missing fields keep their defaults.
    protected static TG Table<TG>(params object[] fields) where TG : GridStorageItem, new()
    {
        // A new TG only supplies its GridKey, which is the key the table is stored under.
        var grid = new TG();
        Put(grid, new StorageKey(grid.GridKey), fields);
        return grid;
    }

    protected static StorageKey Row(GridStorageItem grid, long key, params object[] fields)
    {
        // A row's key comes from its table, and its row class is the table's ValueType.
        StorageKey sk = grid.GetInnerStorageKey(key);
        Put((BaseStorageItem)Activator.CreateInstance(grid.ValueType), sk, fields);
        return sk;
    }

    protected static void Text(StorageKey row, byte index, string text)
    {
        // The text is stored under the row, the current Storage.Language and its index. Under any
        // other language it reads as "".
        Put(new LocalizedSI(), LocalizedSK.Create(row, Storage.Language, index), new object[] { text });
    }

    protected static byte[] Put(BaseStorageItem item, StorageKey key, object[] fields)
    {
        // Fields are positional. Null, or a position past the end, keeps the default, and fields
        // beyond the defaults are dropped.
        object[] data = item.GetDefaultValues.Select((d, i) => i < fields.Length && fields[i] != null ? fields[i] : d).ToArray();
        // If Init rejects the values, the test fails before anything is stored.
        Assert.True(item.Init(key, data));
        byte[] bytes = item.GetBytes();
        Storage.Set(key, bytes);
        return bytes;
    }
}

using System;
using Obravel.Logger;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Storage;
using System.Collections;

public class StorageClientOffline : ScriptableObject
{
    const string AssetName = "StorageOffline";
    const string assetExtension = ".asset";
    [SerializeField] private int version;
    [SerializeField] private List<string> _id = new List<string>();
    [SerializeField] private List<string> _value = new List<string>();

    private static StorageClientOffline instance;

    public static StorageClientOffline Instance
    {
        get
        {
            if (instance == null)
            {
                var prsSettings = PhotonSettings.GetPhotonServerSettings();
                var serverAdress = prsSettings.ServerAddress;
                instance = Resources.Load("StorageOffline_" + serverAdress) as StorageClientOffline;
            }
            return instance;
        }
    }

    public int Version
    {
        get { return version; }
        set
        {
            version = value;
            DirtyEditor();
        }
    }

    public void SetKeyValue(string key, string value)
    {
        if (_id.Contains(key))
        {
            Log.e("Duplicate key {0}", key);
        }
        _id.Add(key);
        _value.Add(value);
        DirtyEditor();
    }

    public string GetValue(string key)
    {
        var i = -1;
        for (int j = 0; j < _id.Count; ++j)
        {
            if (_id[j].Equals(key))
            {
                i = j;
                break;
            }
        }
        return i >= 0 ? _value[i] : null;
    }

    public void Remove(string key)
    {
        var i = -1;
        for (int j = 0; j < _id.Count; ++j)
        {
            if (_id[j].Equals(key))
            {
                i = j;
                break;
            }
        }
        if (i >= 0)
        {
            _id.RemoveAt(i);
            _value.RemoveAt(i);
        }
        DirtyEditor();
    }

    public IEnumerable<KeyValuePair<StorageKey, byte[]>> GetAll
    {
        get
        {
            for (int i = 0; i < _id.Count; i++)
            {
                yield return new KeyValuePair<StorageKey, byte[]>(new StorageKey(long.Parse(_id[i])), string.IsNullOrEmpty(_value[i]) ? null : Convert.FromBase64String(_value[i]));
            }
        }
    }

    public void Clear()
    {
        Version = 0;
        _id.Clear();
        _value.Clear();
        DirtyEditor();
    }

    static void DirtyEditor()
    {
#if UNITY_EDITOR
        UnityEditor.EditorUtility.SetDirty(instance);
#endif
    }
}

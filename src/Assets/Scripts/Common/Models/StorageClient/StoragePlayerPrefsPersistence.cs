/*
 * Stores each key's bytes as a Base64 string in PlayerPrefs under the key's string form. A
 * comma-separated list of all key ids is kept under "StorageKeyIds" so that Clear can find the
 * entries later. The version argument is accepted but not used for storage, and GetVersion returns
 * it unchanged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageClient
{
	public class StoragePlayerPrefsPersistence : IStoragePersistence
	{
		private List<long> _keyIds;
		
		/// <summary>
		/// Parsed from PlayerPrefs on first access and then cached. Clear sets it back to null so
		/// the next read reloads it.
		/// </summary>
		public List<long> KeyIds
		{
			get
			{
				if (_keyIds == null)
				{
					_keyIds = new List<long>();
					if (PlayerPrefs.HasKey("StorageKeyIds"))
					{
						var array = PlayerPrefs.GetString("StorageKeyIds").Split(',');
						foreach (var str in array)
						{
							_keyIds.Add(long.Parse(str));
						}
					}
				}
				return _keyIds;
			}
		}

		private void SaveKeys()
		{
			var stringArray = new List<string>(KeyIds.Count);
			foreach (var keyId in KeyIds)
			{
				stringArray.Add(keyId.ToString());
			}
			PlayerPrefs.SetString("StorageKeyIds", string.Join(",", stringArray.ToArray()));
		}

		public byte[] LoadKey(StorageKey key, int version)
		{
			return PlayerPrefs.HasKey(key.ToString()) ? Convert.FromBase64String(PlayerPrefs.GetString(key.ToString())) : null;
		}

		public void SaveKey(StorageKey key, int version, byte[] data)
		{
			// The id list is rewritten only when a new id appears, so saving the same key again
			// costs a single value write.
			if (!KeyIds.Contains(key.Key))
			{
				KeyIds.Add(key.Key);
				SaveKeys();
			}
			// Null data is stored as an empty array, which encodes to an empty string.
			data = data ?? new byte[] {};
			var keyString = key.ToString();
		    var i = Convert.ToBase64String(data);
			PlayerPrefs.SetString(keyString, i);
		}

		public void Remove(StorageKey key)
		{
			if (PlayerPrefs.HasKey(key.ToString()))
			{
				PlayerPrefs.DeleteKey(key.ToString());
			}
		}

		public void Clear()
		{
			foreach (var keyId in KeyIds)
			{
				PlayerPrefs.DeleteKey(keyId.ToString());
			}
			PlayerPrefs.DeleteKey("StorageKeyIds");
			_keyIds = null;
		}
		
		public int GetVersion(StorageKey key, int version)
		{
			return version;
		}
	}
}

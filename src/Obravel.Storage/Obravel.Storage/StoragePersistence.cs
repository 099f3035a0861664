namespace Obravel.Storage
{
	/// <summary>
	/// persists raw byte data per storage key, tagged with a version
	/// </summary>
	public interface IStoragePersistence 
	{
		byte[] LoadKey(StorageKey key, int version);
		void SaveKey(StorageKey key, int version, byte[] data);
		void Remove(StorageKey key);
		void Clear();
		/// <summary>
		/// adds keys to versions and retrieves last version
		/// </summary>
		int GetVersion(StorageKey key, int version);
	}
}

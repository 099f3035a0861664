/*
 * Serializable holder that pairs a version number with byte arrays keyed by long, starting with an
 * empty dictionary.
 */
using System.Collections.Generic;

[System.Serializable]
    public class StorageData
    {
        public StorageData()
        {
            Storage = new Dictionary<long, byte[]>();
        }

        public IDictionary<long, byte[]> Storage { get; set; }
        public int Version { get; set; }
    }

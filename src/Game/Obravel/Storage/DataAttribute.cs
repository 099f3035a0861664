/*
 * Marks a storage property with its slot Index and an optional Desc label, which BaseStorageItem
 * reads to build its descriptions.
 */
using System;

namespace Obravel.Storage
{
    public sealed class DataAttribute : Attribute
    {
        public DataAttribute()
        {
        }

        public DataAttribute(string desc, byte index)
        {
            Desc = desc;
            Index = index;
        }

        public string Desc { get; set; }

        public byte Index { get; set; }

        public Type Value { get; set; }
    }
}

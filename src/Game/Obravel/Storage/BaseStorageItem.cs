/*
 * Provides the base for storage records whose fields live in BaseDataTypes: it adds a version,
 * lookup of the slots that hold a given data type, and a readable dump. Labels come from the
 * properties marked with DataAttribute, placed by their Index, and are built once and cached.
 * ToString pairs each label with the value in the slot of the same index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obravel.ByteParser.DataTypes;
using Obravel.Extentions;

namespace Obravel.Storage
{
    public abstract class BaseStorageItem : DataTypesToBytesBinder
    {
        private string[] _description;

        protected BaseStorageItem()
        {
        }

        public string[] Descriptions
        {
            // Built on first read and reused; a type with no marked properties gets an empty
            // array.
            get { return _description ?? (_description = GetDescriptions); }
        }

        /// <summary>
        /// Returns false here; subclasses may override it.
        /// </summary>
        public virtual bool NotSync
        {
            get { return false; }
        }

        /// <summary>
        /// The array is as long as the highest Index plus one. For indexes 0 and 3 it has four
        /// slots, and slots 1 and 2 stay null. A property without Desc is labelled with its
        /// property name, and a later property with the same Index replaces the earlier label.
        /// </summary>
        private string[] GetDescriptions
        {
            get
            {
                Type t = GetType();
                IList<CachedProperty> properties = t.GetCachedProperties<DataAttribute>();
                int? count = null;
                foreach (CachedProperty cachedProperty in properties)
                {
                    DataAttribute attribute = (DataAttribute) cachedProperty.Attribute;
                    if (count == null || count.Value < attribute.Index)  
                        count = attribute.Index;
                }
                if (count == null) return new string[0];
                string[] res = new string[count.Value + 1];

                foreach (CachedProperty cachedProperty in properties)
                {
                    DataAttribute attribute = (DataAttribute)cachedProperty.Attribute;
                    res[attribute.Index] = string.IsNullOrEmpty(attribute.Desc) ? cachedProperty.PropertyInfo.Name : attribute.Desc;
                }


                return res;
            }
        }

        public int Version { get; private set; }

        /// <summary>
        /// Version is set only after the two-argument Init has finished.
        /// </summary>
        public void Init(StorageKey storageKey, byte[] bytes, int version)
        {
            Init(storageKey, bytes);
            this.Version = version;
        }

        /// <summary>
        /// Keys are positions in BaseDataTypes, and only the slots whose data type is T are
        /// included, each value cast to T1.
        /// </summary>
        public Dictionary<byte, T1> GetIndexes<T, T1>() where T : CustomBaseDataType<T1>
        {
            Dictionary<byte, T1> res = new Dictionary<byte, T1>();
            for (byte i = 0; i < BaseDataTypes.Count; i++)
            {
                BaseDataType dataType = BaseDataTypes[i];
                if (!(dataType is T)) continue;
                res.Add(i, (T1) GetObject(i, dataType));
            }
            return res;
        }

        /// <summary>
        /// Produces pairs such as "name" = value; for each description index, reading BaseDataTypes
        /// at the same position.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            for (int i = 0; i < Descriptions.Length; i++)
            {
                res.AppendFormat("\"{0}\" = {1}; ", Descriptions[i], GetObject(i, BaseDataTypes[i]));
            }
            return res.ToString();
        }
    }
}

/*
 * Binds a record to two forms, a byte array and an object array with one slot per data index, and
 * converts between them through per-slot BaseDataType codecs. Reflection sets the slot layout:
 * each property marked with DataAttribute puts the BaseLibrary type for its CLR type at its Index.
 * An Init overload runs first and sets SK and Bytes, Data or both; otherwise Data is decoded
 * lazily from Bytes. Get and SetObject then work on Data slots, and GetBytes or DataToBytes encode
 * Data back into Bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;
using Obravel.Extentions;
using Obravel.Logger;

namespace Obravel.Storage
{
    public abstract class DataTypesToBytesBinder
    {
        /// <summary>
        /// Set by the Init overloads before any validation, so it holds the key even when Init
        /// returns false; GetLocalized derives localized keys from it.
        /// </summary>
        public StorageKey SK { get; private set; }

        protected byte[] Bytes { get; set; }
        private object[] _data;

        /// <summary>
        /// Decoded from Bytes on first read and cached; Init with objects or strings assigns it
        /// directly instead.
        /// </summary>
        public object[] Data { get { return _data ?? (_data = BaseDataTypes.ToObjects(Bytes)); } private set { _data = value; } }
        private IList<BaseDataType> _baseDataTypes;

        public IList<BaseDataType> BaseDataTypes { get { return _baseDataTypes ?? (_baseDataTypes = GetDataTypes); } }

        private BaseDataType[] GetDataTypes
        {
            get
            {
                var type = GetType();

                var dataAttributesDescriptors = type.GetCachedProperties<DataAttribute>();

                int? max = null;
                foreach (var attr in dataAttributesDescriptors)
                {
                    var atr = (DataAttribute)attr.Attribute;
                    if (!max.HasValue || max.Value < atr.Index)
                    {
                        max = atr.Index;
                    }
                }
                if (!max.HasValue)
                {
                    return new BaseDataType[0];
                }
                // The highest Index sets the length so indices address slots directly: indices 0
                // and 2 give length 3, with slot 1 left null.
                var list = new BaseDataType[max.Value + 1];
                foreach (var attr in dataAttributesDescriptors)
                {
                    var atr = (DataAttribute)attr.Attribute;
                    BaseDataType dataType;
                    // A property type missing from BaseLibrary is logged and its slot left null
                    // rather than failing the whole layout.
                    if (!BaseLibrary.TryGetValue(attr.PropertyInfo.PropertyType, out dataType))
                    {
                        // ReSharper disable once UseStringInterpolation
                        StorageLog.Logger.e("Type={0}, attrDesc={1}, attrIndex={2}, property type '{3}' is not defined. You should add it in BaseLibrary or derived class.", type.Name, atr.Desc, atr.Index, attr.PropertyInfo.PropertyType);
                    }
                    else
                    {
                        list[atr.Index] = dataType;
                    }
                }
                return list;
            }
        }

        private IList<object> _defaultValues;

        /// <summary>
        /// Builds one default object per slot in index order and caches the list; Storage.Get uses
        /// it to fill an item that has no usable persisted bytes.
        /// </summary>
        public IList<object> GetDefaultValues
        {
            get
            {
                if (_defaultValues != null)
                {
                    return _defaultValues;
                }
                _defaultValues = new List<object>(BaseDataTypes.Count);
                foreach (var dataType in BaseDataTypes)
                {
                    _defaultValues.Add(dataType.GetDefaultObject);
                }
                return _defaultValues;
            }
        }

        private int? _baseDataTypesSize;

        /// <summary>
        /// Sum of the Size of every slot type, cached after the first call;
        /// LocalizedDictionaryDataType slots add 0, so a record made only of localized slots totals
        /// 0.
        /// </summary>
        private int BaseDataTypesSize
        {
            get
            {
                if (!_baseDataTypesSize.HasValue)
                {
                    var acc = 0;
                    foreach (var dataType in BaseDataTypes)
                    {
                        acc += dataType.Size;
                    }
                    _baseDataTypesSize = acc;
                }
                return _baseDataTypesSize.Value;
            }
        }

        private bool Init(byte[] bytes)
        {
            // Null or empty input is accepted only when the declared size is 0; otherwise the call
            // logs and returns false with Bytes unchanged, and Storage.Get falls back to defaults.
            if (bytes == null || bytes.Length == 0)
            {
                if (BaseDataTypesSize != 0)
                {
                    StorageLog.Logger.e("BaseDataTypes.Count == 0");
                    return false;
                }
            }
            Bytes = bytes;
            return true;
        }

        public bool Init(StorageKey storageKey, byte[] bytes)
        {
            SK = storageKey;
            return Init(bytes);
        }

        private bool Init(object[] datas)
        {
            // An empty or null array is rejected unless the record has no slots at all.
            if (datas == null || datas.Length == 0)
            {
                if (BaseDataTypes.Count != 0)
                {
                    return false;
                }
            }
            // The array is stored as given and encoded at once, so Bytes and Data agree after a
            // successful call.
            Data = datas;
            DataToBytes();
            return true;
        }

        public bool Init(StorageKey storageKey, object[] datas)
        {
            SK = storageKey;
            return Init(datas);
        }

        private void Init(string[] strings)
        {
            object[] data;
            Bytes = BaseDataTypes.ToByteArray(strings, out data);
            Data = data;
        }

        public void Init(StorageKey storageKey, string[] strings)
        {
            SK = storageKey;
            Init(strings);
        }

        protected object GetObject(int index, BaseDataType type)
        {
            // Three checks guard the read: index in range, the slot's declared Type equal to the
            // requested one, and the current value passing Validate; any failure logs and returns
            // null.
            if (BaseDataTypes.Count <= index)
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Requested out of bounds storage index for key {0}, at index {1}, requested type {2}.", 0, index, type);
                return null;
            }
            if (BaseDataTypes[index].Type != type.Type)
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Incorrect storage type for key {0}, at index {1}, requested type {2}, desired type {3}.", 0, index, type.Type, BaseDataTypes[index].Type);
                return null;
            }

            if (!BaseDataTypes[index].Validate(Data[index]))
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Incorrect storage type for key {0}, at index {1}, requested type {2}, desired type {3}.", 0, index, Data[index].GetType().Name, BaseDataTypes[index].Type);
                return null;
            }

            if (Data != null && Data.Length > index)
            {
                return Data[index];
            }

            return null;
        }

        protected string GetLocalized(byte index, int? version = null)
        {
            return GetLocalized(index, Storage.Language, version);
        }

        protected string GetLocalized(byte index, string langCode, int? version = null)
        {
            // Text lives in a separate LocalizedSI item keyed by SK plus language code and slot
            // index; an absent item or a non-localized slot yields an empty string.
            if (BaseDataTypes[index] is LocalizedDictionaryDataType)
            {
                var localizedSi = Storage.Get<LocalizedSI>(LocalizedSK.Create(SK, langCode, index), version);
                if (localizedSi != null)
                {
                    return localizedSi.Text;
                }
            }
            return string.Empty;
        }

        protected T Get<T>(byte index)
        {
            // Localized slots are read as text when T is string; with any other T the mismatch is
            // only warned about and the normal slot read follows.
            if (BaseDataTypes[index] is LocalizedDictionaryDataType)
            {
                if (typeof(T) == typeof(string))
                {
                    return (T)(object)GetLocalized(index);
                }
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.w("Incorrect cast type for key {0}, at index {1}, cast type {2}, desired type {3}.", 0, index, typeof(T), typeof(string));
            }
            // This mismatch also only warns; unboxing a null result below throws when T is a
            // non-nullable value type.
            if (BaseDataTypes[index].GetSourceType != typeof(T))
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.w("Incorrect cast type for key {0}, at index {1}, cast type {2}, desired type {3}.", 0, index, typeof(T), BaseDataTypes[index].GetType());
            }
            return (T)GetObject(index, BaseDataTypes[index]);
        }

        protected void SetObject(object value, int index)
        {
            // Changes only Data; Bytes stays as it was until DataToBytes or GetBytes re-encodes.
            if (BaseDataTypes.Count <= index)
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Requested out of bounds storage index for key {0}, at index {1}, requested type {2}.", 0, index, value.GetType().Name);
                return;
            }
            if (!BaseDataTypes[index].Validate(value))
            {
                // ReSharper disable once UseStringInterpolation
                StorageLog.Logger.e("Incorrect storage type for key {0}, at index {1}, requested type {2}, desired type {3}.", 0, index, value.GetType().Name, BaseDataTypes[index].Type);
                return;
            }
            Data[index] = value;
        }

        public bool IsObjectsChanged(object[] newObjects)
        {
            return IsObjectsChanged(BaseDataTypes, Data, newObjects);
        }

        private static bool IsObjectsChanged(IList<BaseDataType> dataTypes, object[] oldObjects, object[] newObjects)
        {
            // Asks each slot type whether old and new values differ and stops at the first
            // difference; both arrays need at least one entry per slot.
            for (var i = 0; i < dataTypes.Count; i++)
            {
                if (dataTypes[i].IsObjectsChanged(oldObjects[i], newObjects[i]))
                {
                    return true;
                }
            }
            return false;
        }

        protected void DataToBytes()
        {
            Bytes = BaseDataTypes.ToByteArray(Data);
        }

        /// <summary>
        /// Re-encodes Data, stores the result in Bytes and returns that same array, so Bytes
        /// reflects every SetObject made so far.
        /// </summary>
        public byte[] GetBytes()
        {
            var bytes = BaseDataTypes.ToByteArray(Data);
            Bytes = bytes;
            return bytes;
        }
    }
}

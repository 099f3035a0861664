// Working replacement for the maker's missing Obravel.ByteParser library: data types that write and read one field (little-endian, BinaryWriter).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obravel.ByteParser.DataTypes
{
    public enum DataType : byte
    {
        Byte,
        Short,
        Int,
        Long,
        Float,
        Bool,
        String,
        ByteArray,
        ShortArray,
        Dictionary,
        ItemIdCount,
        CustomItemIdCountArray,
        ItemIdProbabilityCountArray
    }

    public abstract class BaseDataType
    {
        // The fixed size of the field, or of its length prefix.
        public abstract byte Size { get; }
        public abstract object GetDefaultObject { get; }
        public abstract DataType Type { get; }
        public abstract Type GetSourceType { get; }
        public abstract bool Validate(object obj);
        public abstract bool IsObjectsChanged(object oldObj, object newObj);
        public abstract object ParseObject(string value);
        public abstract void ToByteArray(BinaryWriter writer, object data);
        public abstract object ToObject(BinaryReader reader);
    }

    public abstract class CustomBaseDataType<T> : BaseDataType
    {
        protected abstract T DefaultObject { get; }
        protected abstract DataType TypeValue { get; }
        public abstract T CustomParse(string value);
        public abstract void WriteData(BinaryWriter writer, T data);
        protected abstract T Read(BinaryReader reader);

        public override object GetDefaultObject { get { return DefaultObject; } }
        public override DataType Type { get { return TypeValue; } }
        public override Type GetSourceType { get { return typeof(T); } }
        public override bool Validate(object obj) { return obj is T; }
        public override bool IsObjectsChanged(object oldObj, object newObj) { return IsObjectsChanged((T)oldObj, (T)newObj); }
        public virtual bool IsObjectsChanged(T oldObj, T newObj) { return !EqualityComparer<T>.Default.Equals(oldObj, newObj); }
        public virtual string ToViewString(T data) { return data == null ? string.Empty : data.ToString(); }
        public override object ParseObject(string value) { return CustomParse(value); }
        public override void ToByteArray(BinaryWriter writer, object data) { WriteData(writer, (T)data); }
        public override object ToObject(BinaryReader reader) { return ReadData(reader); }
        public T ReadData(BinaryReader reader) { return Read(reader); }
    }

    public class ByteDataType : CustomBaseDataType<byte>
    {
        public override byte Size { get { return 1; } }
        protected override byte DefaultObject { get { return 0; } }
        protected override DataType TypeValue { get { return DataType.Byte; } }
        public override byte CustomParse(string value) { return byte.Parse(value.Trim()); }
        public override void WriteData(BinaryWriter writer, byte data) { writer.Write(data); }
        protected override byte Read(BinaryReader reader) { return reader.ReadByte(); }
    }

    public class ShortDataType : CustomBaseDataType<short>
    {
        public override byte Size { get { return 2; } }
        protected override short DefaultObject { get { return 0; } }
        protected override DataType TypeValue { get { return DataType.Short; } }
        public override short CustomParse(string value) { return short.Parse(value.Trim()); }
        public override void WriteData(BinaryWriter writer, short data) { writer.Write(data); }
        protected override short Read(BinaryReader reader) { return reader.ReadInt16(); }
    }

    public class IntDataType : CustomBaseDataType<int>
    {
        public override byte Size { get { return 4; } }
        protected override int DefaultObject { get { return 0; } }
        protected override DataType TypeValue { get { return DataType.Int; } }
        public override int CustomParse(string value) { return int.Parse(value.Trim()); }
        public override void WriteData(BinaryWriter writer, int data) { writer.Write(data); }
        protected override int Read(BinaryReader reader) { return reader.ReadInt32(); }
    }

    public class LongDataType : CustomBaseDataType<long>
    {
        public override byte Size { get { return 8; } }
        protected override long DefaultObject { get { return 0; } }
        protected override DataType TypeValue { get { return DataType.Long; } }
        public override long CustomParse(string value) { return long.Parse(value.Trim()); }
        public override void WriteData(BinaryWriter writer, long data) { writer.Write(data); }
        protected override long Read(BinaryReader reader) { return reader.ReadInt64(); }
    }

    public class FloatDataType : CustomBaseDataType<float>
    {
        public override byte Size { get { return 4; } }
        protected override float DefaultObject { get { return 0f; } }
        protected override DataType TypeValue { get { return DataType.Float; } }
        public override float CustomParse(string value) { return float.Parse(value.Trim(), System.Globalization.CultureInfo.InvariantCulture); }
        public override void WriteData(BinaryWriter writer, float data) { writer.Write(data); }
        protected override float Read(BinaryReader reader) { return reader.ReadSingle(); }
    }

    public class BoolDataType : CustomBaseDataType<bool>
    {
        public override byte Size { get { return 1; } }
        protected override bool DefaultObject { get { return false; } }
        protected override DataType TypeValue { get { return DataType.Bool; } }
        public override bool CustomParse(string value) { value = value.Trim(); return value == "1" || bool.Parse(value); }
        public override void WriteData(BinaryWriter writer, bool data) { writer.Write(data); }
        protected override bool Read(BinaryReader reader) { return reader.ReadBoolean(); }
    }

    // UTF-8 with BinaryWriter's 7-bit length prefix.
    public class StringDataType : CustomBaseDataType<string>
    {
        public override byte Size { get { return 1; } }
        protected override string DefaultObject { get { return string.Empty; } }
        protected override DataType TypeValue { get { return DataType.String; } }
        public override string CustomParse(string value) { return value; }
        public override void WriteData(BinaryWriter writer, string data) { writer.Write(data ?? string.Empty); }
        protected override string Read(BinaryReader reader) { return reader.ReadString(); }
    }

    // An array: ushort count, then the elements written by TDT.
    public class ArrayDataType<TDT, T> : CustomBaseDataType<T[]>
        where TDT : CustomBaseDataType<T>, new()
    {
        private readonly TDT _itemType = new TDT();
        private readonly DataType _typeValue;

        public ArrayDataType(DataType typeValue)
        {
            _typeValue = typeValue;
        }

        public override byte Size { get { return 2; } }
        protected override T[] DefaultObject { get { return new T[0]; } }
        protected override DataType TypeValue { get { return _typeValue; } }

        public override T[] CustomParse(string value)
        {
            return value.Split(new[] { ',', ';', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(_itemType.CustomParse).ToArray();
        }

        public override bool IsObjectsChanged(T[] oldObj, T[] newObj)
        {
            return !oldObj.SequenceEqual(newObj);
        }

        public override string ToViewString(T[] data)
        {
            return string.Join(", ", data.Select(_itemType.ToViewString));
        }

        public override void WriteData(BinaryWriter writer, T[] data)
        {
            writer.Write((ushort)data.Length);
            foreach (T item in data)
            {
                _itemType.WriteData(writer, item);
            }
        }

        protected override T[] Read(BinaryReader reader)
        {
            var result = new T[reader.ReadUInt16()];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = _itemType.ReadData(reader);
            }
            return result;
        }
    }

    public class ByteArrayDataType : ArrayDataType<ByteDataType, byte>
    {
        public ByteArrayDataType() : base(DataType.ByteArray) { }
    }

    public class ShortArrayDataType : ArrayDataType<ShortDataType, short>
    {
        public ShortArrayDataType() : base(DataType.ShortArray) { }
    }

    // A dictionary: ushort count, then each key and value; as text one "key:value" a line.
    public class DictionaryDataType<TKeyDT, TValDT, TKey, TVal> : CustomBaseDataType<Dictionary<TKey, TVal>>
        where TKeyDT : CustomBaseDataType<TKey>, new()
        where TValDT : CustomBaseDataType<TVal>, new()
    {
        private readonly TKeyDT _keyType = new TKeyDT();
        private readonly TValDT _valueType = new TValDT();

        public override byte Size { get { return 2; } }
        protected override Dictionary<TKey, TVal> DefaultObject { get { return new Dictionary<TKey, TVal>(); } }
        protected override DataType TypeValue { get { return DataType.Dictionary; } }

        public override Dictionary<TKey, TVal> CustomParse(string value)
        {
            var result = new Dictionary<TKey, TVal>();
            foreach (string line in value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int split = line.IndexOf(':');
                result[_keyType.CustomParse(line.Substring(0, split))] = _valueType.CustomParse(line.Substring(split + 1));
            }
            return result;
        }

        public override bool IsObjectsChanged(Dictionary<TKey, TVal> oldObj, Dictionary<TKey, TVal> newObj)
        {
            if (oldObj.Count != newObj.Count) return true;
            foreach (var kv in oldObj)
            {
                TVal value;
                if (!newObj.TryGetValue(kv.Key, out value) || _valueType.IsObjectsChanged(kv.Value, value)) return true;
            }
            return false;
        }

        public override string ToViewString(Dictionary<TKey, TVal> data)
        {
            return string.Join(", ", data.Select(kv => _keyType.ToViewString(kv.Key) + ":" + _valueType.ToViewString(kv.Value)));
        }

        public override void WriteData(BinaryWriter writer, Dictionary<TKey, TVal> data)
        {
            writer.Write((ushort)data.Count);
            foreach (var kv in data)
            {
                _keyType.WriteData(writer, kv.Key);
                _valueType.WriteData(writer, kv.Value);
            }
        }

        protected override Dictionary<TKey, TVal> Read(BinaryReader reader)
        {
            int count = reader.ReadUInt16();
            var result = new Dictionary<TKey, TVal>(count);
            for (int i = 0; i < count; i++)
            {
                TKey key = _keyType.ReadData(reader);
                result[key] = _valueType.ReadData(reader);
            }
            return result;
        }
    }
}

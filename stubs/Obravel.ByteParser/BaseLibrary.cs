// Working replacement for the maker's missing Obravel.ByteParser library: the registry of data types by source type, and row (de)serialisation.
using System;
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser.DataTypes;

namespace Obravel.ByteParser
{
    public class BaseLibrary
    {
        private static readonly Dictionary<Type, BaseDataType> Types = new Dictionary<Type, BaseDataType>();

        public static readonly ByteDataType Byte = new ByteDataType();
        public static readonly ShortDataType Short = new ShortDataType();
        public static readonly IntDataType Int = new IntDataType();
        public static readonly LongDataType Long = new LongDataType();
        public static readonly FloatDataType Float = new FloatDataType();
        public static readonly BoolDataType Bool = new BoolDataType();
        public static readonly StringDataType String = new StringDataType();
        public static readonly ByteArrayDataType ByteArray = new ByteArrayDataType();
        public static readonly ShortArrayDataType ShortArray = new ShortArrayDataType();

        static BaseLibrary()
        {
            Add(Byte);
            Add(Short);
            Add(Int);
            Add(Long);
            Add(Float);
            Add(Bool);
            Add(String);
            Add(ByteArray);
            Add(ShortArray);
        }

        // A later type for the same source type replaces the earlier one.
        protected static void Add(BaseDataType dataType)
        {
            lock (Types)
            {
                Types[dataType.GetSourceType] = dataType;
            }
        }

        public static bool TryGetValue(Type sourceType, out BaseDataType dataType)
        {
            lock (Types)
            {
                return Types.TryGetValue(sourceType, out dataType);
            }
        }
    }

    public static class DataTypesExt
    {
        // A row's fields in order; fields past the end of the bytes read as their defaults.
        public static object[] ToObjects(this IList<BaseDataType> dataTypes, byte[] bytes)
        {
            var result = new object[dataTypes.Count];
            using (var reader = new BinaryReader(new MemoryStream(bytes ?? new byte[0])))
            {
                for (int i = 0; i < dataTypes.Count; i++)
                {
                    result[i] = reader.BaseStream.Position < reader.BaseStream.Length
                        ? dataTypes[i].ToObject(reader)
                        : dataTypes[i].GetDefaultObject;
                }
            }
            return result;
        }

        public static byte[] ToByteArray(this IList<BaseDataType> dataTypes, object[] data)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    for (int i = 0; i < dataTypes.Count; i++)
                    {
                        dataTypes[i].ToByteArray(writer, data[i]);
                    }
                }
                return stream.ToArray();
            }
        }

        // Import path: each field parsed from its text.
        public static byte[] ToByteArray(this IList<BaseDataType> dataTypes, string[] strings, out object[] data)
        {
            data = new object[dataTypes.Count];
            for (int i = 0; i < dataTypes.Count; i++)
            {
                data[i] = dataTypes[i].ParseObject(strings[i]);
            }
            return dataTypes.ToByteArray(data);
        }
    }
}

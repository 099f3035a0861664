// Working replacement for the maker's missing Obravel.Operations library: the DTO base and its parsing from parameter dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obravel.Extentions;
using Obravel.Operations.Types;

namespace Obravel.Operations.DataTransferObjects
{
    public abstract class BaseDTO
    {
    }

    public static class BaseDTOExt
    {
        public static T ToDTO<T>(this Dictionary<byte, object> parameters) where T : new()
        {
            return DataMemberMapper.FromDictionary<T>(parameters);
        }

        public static IEnumerable<T> ToDTOEnumerable<T>(this IEnumerable<Dictionary<byte, object>> list) where T : new()
        {
            return list == null ? Enumerable.Empty<T>() : list.Select(d => d.ToDTO<T>()).ToList();
        }
    }

    // Maps [DataMember] properties to and from Photon parameter dictionaries by Code, one level deep.
    public static class DataMemberMapper
    {
        public static Dictionary<byte, object> ToDictionary(object obj)
        {
            var result = new Dictionary<byte, object>();
            if (obj == null) return result;
            foreach (CachedProperty cp in obj.GetType().GetCachedProperties<DataMemberAttribute>())
            {
                var attr = (DataMemberAttribute)cp.Attribute;
                object value = cp.PropertyInfo.GetValue(obj, null);
                if (value == null) continue;
                result[attr.Code] = ToWire(value);
            }
            return result;
        }

        public static T FromDictionary<T>(Dictionary<byte, object> parameters) where T : new()
        {
            T result = new T();
            if (parameters == null) return result;
            foreach (CachedProperty cp in typeof(T).GetCachedProperties<DataMemberAttribute>())
            {
                var attr = (DataMemberAttribute)cp.Attribute;
                object value;
                if (!parameters.TryGetValue(attr.Code, out value) || value == null) continue;
                PropertyInfo p = cp.PropertyInfo;
                MethodInfo setter = p.GetSetMethod(true) ?? FindSetter(typeof(T), p.Name);
                if (setter == null) continue;
                setter.Invoke(result, new[] { FromWire(value, p.PropertyType) });
            }
            return result;
        }

        private static MethodInfo FindSetter(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetSetMethod(true) != null) return p.GetSetMethod(true);
            }
            return null;
        }

        // Photon has no List<T> or enums on the wire: lists go as arrays, enums as their underlying value.
        private static object ToWire(object value)
        {
            Type t = value.GetType();
            if (t.IsEnum) return Convert.ChangeType(value, Enum.GetUnderlyingType(t));
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)value;
                Array array = Array.CreateInstance(t.GetGenericArguments()[0], list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return value;
        }

        private static object FromWire(object value, Type target)
        {
            Type type = Nullable.GetUnderlyingType(target) ?? target;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value is IEnumerable)
            {
                Type elem = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in (IEnumerable)value) list.Add(FromWire(o, elem));
                return list;
            }
            if (type.IsArray && value is IEnumerable)
            {
                Type elem = type.GetElementType();
                var items = ((IEnumerable)value).Cast<object>().ToList();
                Array array = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(FromWire(items[i], elem), i);
                return array;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
            return value;
        }
    }
}

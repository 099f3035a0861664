// Working replacement for the maker's missing Obravel.Extentions library: enum values and attributed properties.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Obravel.Extentions
{
    public static class EnumExt
    {
        public static T[] Elements<T>()
        {
            return (T[])Enum.GetValues(typeof(T));
        }
    }

    public class CachedProperty
    {
        public Attribute Attribute { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
    }

    public static class TypeExt
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, IList<CachedProperty>> cache = new ConcurrentDictionary<Tuple<Type, Type>, IList<CachedProperty>>();

        // Every property of the type and its bases (public or not) carrying TAttr, the most derived declaration first.
        public static IList<CachedProperty> GetCachedProperties<TAttr>(this Type type) where TAttr : Attribute
        {
            return cache.GetOrAdd(Tuple.Create(type, typeof(TAttr)), k =>
            {
                var result = new List<CachedProperty>();
                var seen = new HashSet<string>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    {
                        TAttr attr = p.GetCustomAttributes(typeof(TAttr), false).OfType<TAttr>().FirstOrDefault();
                        if (attr == null || !seen.Add(p.Name)) continue;
                        result.Add(new CachedProperty { Attribute = attr, PropertyInfo = p });
                    }
                }
                return result;
            });
        }
    }
}

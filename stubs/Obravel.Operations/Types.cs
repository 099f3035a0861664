// Working replacement for the maker's missing Obravel.Operations library: the DataMember attribute and dictionary conversions.
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Operations.DataTransferObjects;

namespace Obravel.Operations.Types
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DataMemberAttribute : Attribute
    {
        public byte Code { get; set; }
        public bool IsOptional { get; set; }
    }

    public static class DataMemberExt
    {
        public static Dictionary<byte, object> ToDictionary(this BaseDTO dto)
        {
            return DataMemberMapper.ToDictionary(dto);
        }

        public static List<Dictionary<byte, object>> ToDictionaryList<T>(this IEnumerable<T> items) where T : BaseDTO
        {
            return items == null ? null : items.Select(i => i.ToDictionary()).ToList();
        }

        public static object[] ToObjectArray<T>(this IEnumerable<T> items) where T : BaseDTO
        {
            return items == null ? null : items.Select(i => (object)i.ToDictionary()).ToArray();
        }
    }
}

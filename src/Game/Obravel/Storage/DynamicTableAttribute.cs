/*
 * Marks a class, and only a class, as a dynamic table, with a settable ReadOnly flag.
 */
using System;

namespace Obravel.Storage
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DynamicTableAttribute : Attribute
    {
        public bool ReadOnly { get; set; }
    }
}

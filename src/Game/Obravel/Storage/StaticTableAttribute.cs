/*
 * Marks a class, and only a class, as a static table, with a settable ReadOnly flag.
 */
using System;

namespace Obravel.Storage
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StaticTableAttribute : Attribute
    {
        public bool ReadOnly { get; set; }
    }
}

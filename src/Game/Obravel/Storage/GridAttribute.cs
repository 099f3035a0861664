using System;

namespace Obravel.Storage
{
    // The grid key of the table a row or table class belongs to.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GridAttribute : Attribute
    {
        public byte GridKey { get; set; }
    }
}

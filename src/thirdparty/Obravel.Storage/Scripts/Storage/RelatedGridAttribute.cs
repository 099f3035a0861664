/*
 * Attribute for properties only, carrying a grid Type and a display property name that defaults to
 * "Name"; both remain settable.
 */
using System;

namespace Obravel.Storage
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RelatedGridAttribute : Attribute
    {
        public RelatedGridAttribute(Type storageGrid, string displayProperty = "Name")
        {
            StorageGrid = storageGrid;
            DisplayProperty = displayProperty;
        }

        public Type StorageGrid { get; set; }
        public string DisplayProperty { get; set; }
    }
}

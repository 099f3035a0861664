/*
 * Typed view of one weight-class grid row. Each property reads a fixed column index from the row:
 * 0 holds MaxWeight, 1 the localized Name and 2 the localized Description. The Data attributes
 * carry the same indices.
 */
using Obravel.Storage;

// Generated - DO NOT CHANGE

namespace Common.Models.StorageModels.GridStorageItems
{
    public class WeightClassGRSI : GridRowStorageItem
    {
        public WeightClassGRSI() {}
        public string Description
        {
            get
            {
                // Index 2 here must stay equal to the Index in DescriptionTranslate's Data
                // attribute, which names the same column.
                return this.GetLocalized((byte)2);
            }
        }
        
        [Data(Desc=@"Description", Index = (byte)2)]
        public System.Collections.Generic.Dictionary<string, string> DescriptionTranslate
        {
            get
            {
                // Builds a new empty dictionary on every read; no row data passes through this
                // getter.
                return new System.Collections.Generic.Dictionary<string, string>();
            }
        }
        
        [Data(Desc=@"MaxWeight", Index = (byte)0)]
        public byte MaxWeight
        {
            get
            {
                // Reads column 0 as a byte, so a MaxWeight can only range from 0 to 255.
                return this.Get<byte>(0);
            }
        }
        public string Name
        {
            get
            {
                // Index 1 here must stay equal to the Index in NameTranslate's Data attribute.
                return this.GetLocalized((byte)1);
            }
        }
        
        [Data(Desc=@"Name", Index = (byte)1)]
        public System.Collections.Generic.Dictionary<string, string> NameTranslate
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>();
            }
        }
    }
}

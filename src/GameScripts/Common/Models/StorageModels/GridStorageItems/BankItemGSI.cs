/*
 * Defines the row layout of grid 100 for bank items and binds it to a static byte-keyed grid; each
 * property reads the column named by its Data index.
 */
using Common.Types;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class BankItemGRSI : GridRowStorageItem

    {
		/// <summary>
		/// The properties are declared out of column order; the Index value, not the declaration
		/// order, picks the column that is read.
		/// </summary>
		[Data(Index = 5, Desc = "Description")]
		public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

		public string Desciption { get { return GetLocalized(5); } }

	    [Data(Index = 1, Desc = "IsActive")]
		public bool IsActive { get { return Get<bool>(1); } }

	    /// <summary>
	    /// Like DescriptionTranslate, this returns a new empty dictionary on each read; Name
	    /// localizes column 4.
	    /// </summary>
	    [Data(Index = 4, Desc = "Name")]
		public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

		public string Name { get { return GetLocalized(4); } }

		[Data(Index = 3, Desc = "Price")]
		public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(3); } }

		[Data(Index = 2, Desc = "Resources")]
		public ItemIdCount[] Resources { get { return Get<ItemIdCount[]>(2); } }

	    [Data(Index = 0, Desc = "Type")]
		public byte Type { get { return Get<byte>(0); } }
    }

    public class BankItemGSI : ByteStaticGSI<BankItemGRSI>
    {
        public override byte GridKey
        {
            get { return 100; }
        }
    }
}

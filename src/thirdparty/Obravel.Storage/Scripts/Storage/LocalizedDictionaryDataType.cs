/*
 * Slot type that takes no room in the record: size 0, writes nothing and reads an empty
 * dictionary; GetLocalized loads its text from separate items.
 */
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Obravel.Storage
{
	public class LocalizedDictionaryDataType : DictionaryDataType<StringDataType, StringDataType, string, string>
	{
		public override byte Size {
			get { return 0; }
		}

		public override void ToByteArray(BinaryWriter writer, object data)
		{
		}

		public override object ToObject(BinaryReader reader)
		{
			return new Dictionary<string, string>();
		}
	}
}

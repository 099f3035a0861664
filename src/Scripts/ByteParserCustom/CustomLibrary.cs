/*
 * Registers custom serializable data types with the byte parser library and defines several of
 * them. Init creates one instance of each type, stores it in a static field and passes it to Add,
 * so other code can reach a type through the library or through these fields. The dictionary types
 * only pin generic arguments. The item id/count array type composes the single-element type and
 * converts between a multi-line text form, a view string and a count-prefixed binary form.
 */
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;
using Obravel.Storage;

namespace Common.ByteParser
{
    public class CustomLibrary : BaseLibrary
    {
        //Basic types
        public static ItemIdCountDataType ItemIdCount;
        public static ItemIdCountArrayDataType ItemIdCountArray;
        public static ItemIdProbabilityCountArrayDataType ItemIdProbabilityCountArray;

        public static DictionaryByteByteDataType DictionaryByteByte;
        public static DictionaryByteShortDataType DictionaryByteShort;
        public static DictionaryByteFloatDataType DictionaryByteFloat;
        public static DictionaryByteIntDataType DictionaryByteInt;
        public static DictionaryShortIntDataType DictionaryShortInt;

        public static LocalizedDictionaryDataType LocalizedDictionary;
        //Quests
        public static QuestActionDataType QuestAction;
        public static QuestActionWithItemsDataType QuestActionWithItems;
        public static QuestTypeDataType QuestType;

        /// <summary>
        /// Order matters here. ItemIdCount is assigned before ItemIdCountArray is constructed,
        /// because the array type copies CustomLibrary.ItemIdCount into its field at construction.
        /// Swapping these two lines would leave that field null.
        /// </summary>
        public static void Init()
        {
            Add(ItemIdCount = new ItemIdCountDataType());
            Add(ItemIdCountArray = new ItemIdCountArrayDataType());
            Add(ItemIdProbabilityCountArray = new ItemIdProbabilityCountArrayDataType());

            Add(DictionaryByteByte = new DictionaryByteByteDataType());
            Add(DictionaryByteShort = new DictionaryByteShortDataType());
            Add(DictionaryByteFloat = new DictionaryByteFloatDataType());
            Add(DictionaryByteInt = new DictionaryByteIntDataType());
            Add(DictionaryShortInt = new DictionaryShortIntDataType());

            Add(LocalizedDictionary = new LocalizedDictionaryDataType());
            Add(QuestAction = new QuestActionDataType());
            Add(QuestActionWithItems = new QuestActionWithItemsDataType());
            Add(QuestType = new QuestTypeDataType());
        }
    }

    /// <summary>
    /// Like the other dictionary types below, this class only fixes the generic arguments of
    /// DictionaryDataType and adds no members of its own.
    /// </summary>
    public class DictionaryByteByteDataType : DictionaryDataType<ByteDataType, ByteDataType, byte, byte>
    {
        public DictionaryByteByteDataType()
        {
        }
    }

    public class DictionaryByteFloatDataType : DictionaryDataType<ByteDataType, FloatDataType, byte, float>
    {
        public DictionaryByteFloatDataType()
        {
        }
    }

    public class DictionaryByteIntDataType : DictionaryDataType<ByteDataType, IntDataType, byte, int>
    {
        public DictionaryByteIntDataType()
        {
        }
    }

    public class DictionaryByteShortDataType : DictionaryDataType<ByteDataType, ShortDataType, byte, short>
    {
        public DictionaryByteShortDataType()
        {
        }
    }

    public class DictionaryShortIntDataType : DictionaryDataType<ShortDataType, IntDataType, short, int>
    {
        public DictionaryShortIntDataType()
        {
        }
    }

    /// <summary>
    /// Handles arrays of ItemIdCount by delegating every element to the shared ItemIdCountDataType
    /// instance.
    /// </summary>
    public class ItemIdCountArrayDataType : CustomBaseDataType<Common.Types.ItemIdCount[]>
    {
        /// <summary>
        /// Read once when the instance is created, not on each use.
        /// </summary>
        private readonly ItemIdCountDataType _itemIdCountDataType = CustomLibrary.ItemIdCount;

        public ItemIdCountArrayDataType()
        {
        }

        public override byte Size
        {
            get { return 2; }
        }

        protected override Common.Types.ItemIdCount[] DefaultObject
        {
            get { return new Common.Types.ItemIdCount[0]; }
        }

        protected override DataType TypeValue
        {
            get { return DataType.CustomItemIdCountArray; }
        }

        public override Common.Types.ItemIdCount[] CustomParse(string value)
        {
            // Each non-blank line is one entry. Splitting on both '\r' and '\n' with
            // RemoveEmptyEntries means "\r\n" endings and blank lines produce no empty entries,
            // and an empty string yields an empty array.
            var split = value.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            Common.Types.ItemIdCount[] itemIdCounts = new Common.Types.ItemIdCount[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                itemIdCounts[i] = _itemIdCountDataType.CustomParse(split[i]);
            }

            return itemIdCounts;
        }

        public override bool IsObjectsChanged(Common.Types.ItemIdCount[] oldObj, Common.Types.ItemIdCount[] newObj)
        {
            // Arrays of different lengths count as changed without comparing elements. Otherwise
            // the first element pair that the element type reports as changed ends the check.
            if (oldObj.Length != newObj.Length) return true;
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (_itemIdCountDataType.IsObjectsChanged(oldObj[i], newObj[i]))
                    return true;
            }
            return false;
        }

        public override string ToViewString(Common.Types.ItemIdCount[] data)
        {
            // A null or empty array is shown as the text of an ItemIdCount with both values 0, not
            // as an empty string.
            if (data == null || data.Length <= 0)
                return new Common.Types.ItemIdCount(0, 0).ToString();
            // Elements are joined with ", ", so three elements give "a, b, c".
            var sb = new System.Text.StringBuilder(data[0].ToString());
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", _itemIdCountDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override void WriteData(System.IO.BinaryWriter writer, Common.Types.ItemIdCount[] data)
        {
            // The binary layout is a ushort element count followed by each element as written by
            // ItemIdCountDataType. Read below must consume the same layout in the same order.
            writer.Write((ushort)data.Length);
            foreach (var itemIdCount in data)
            {
                _itemIdCountDataType.WriteData(writer, itemIdCount);
            }
        }

        protected override Common.Types.ItemIdCount[] Read(System.IO.BinaryReader reader)
        {
            // The two-byte count read first sizes the array. A count of 0 gives an empty array and
            // no element reads.
            var count = reader.ReadUInt16();
            var result = new Common.Types.ItemIdCount[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = _itemIdCountDataType.ReadData(reader);
            }

            return result;
        }
    }
}

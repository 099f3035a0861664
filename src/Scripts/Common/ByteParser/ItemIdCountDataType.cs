/*
 * Stores an ItemIdCount in binary as its item id followed by its count, handing each field to the
 * library's short and int data types. WriteData and Read must use the same field order, or saved
 * data will read back with the fields swapped. Change detection likewise compares the two fields
 * through those same types.
 */
using Common.Types;
using System;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Common.ByteParser
{
    public class ItemIdCountDataType : CustomBaseDataType<ItemIdCount>
    {
        private readonly IntDataType _countDataType = BaseLibrary.Int;
        private readonly ShortDataType _itemIdDataType = BaseLibrary.Short;

        public override Byte Size
        {
            get
            {
                // The fixed width is the sum of the two field widths, so changing either field's
                // data type changes the record size.
                return (Byte)(_itemIdDataType.Size + _countDataType.Size);
            }
        }

        protected override ItemIdCount DefaultObject
        {
            get
            {
                return new ItemIdCount();
            }
        }

        protected override DataType TypeValue
        {
            get
            {
                return DataType.ItemIdCount;
            }
        }

        public override ItemIdCount CustomParse(String value)
        {
            return new ItemIdCount(value);
        }

        public override Boolean IsObjectsChanged(ItemIdCount oldObj, ItemIdCount newObj)
        {
            // The item id is checked before the count, and the method returns true as soon as
            // either field differs.
            if (_itemIdDataType.IsObjectsChanged(oldObj.ItemId, newObj.ItemId))
            {
                return true;
            }

            if (_countDataType.IsObjectsChanged(oldObj.Count, newObj.Count))
            {
                return true;
            }

            return false;
        }

        public override void WriteData(BinaryWriter writer, ItemIdCount data)
        {
            // Item id first, then count; Read below consumes them in exactly this order.
            _itemIdDataType.WriteData(writer, data.ItemId);
            _countDataType.WriteData(writer, data.Count);
        }

        protected override ItemIdCount Read(BinaryReader reader)
        {
            return new ItemIdCount(
                _itemIdDataType.ReadData(reader),
                _countDataType.ReadData(reader));
        }
    }
}

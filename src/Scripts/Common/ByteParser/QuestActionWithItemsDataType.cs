/*
 * Stores a QuestActionWithItems enum value as one byte. Text is accepted only when it is an exact
 * member name; anything else parses to QuestActionWithItems.None.
 */
using Common.Enums;
using System;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Common.ByteParser
{
    public class QuestActionWithItemsDataType : CustomBaseDataType<QuestActionWithItems>
    {
        public override Byte Size
        {
            get
            {
                return 1;
            }
        }

        protected override QuestActionWithItems DefaultObject
        {
            get
            {
                return QuestActionWithItems.None;
            }
        }

        protected override DataType TypeValue
        {
            get
            {
                // Like the other enum types here, this one reports itself as a plain Byte.
                return DataType.Byte;
            }
        }

        public override QuestActionWithItems CustomParse(String value)
        {
            QuestActionWithItems res = DefaultObject;
            // The string overload of IsDefined checks names only, so numeric text or text in the
            // wrong case yields None rather than an exception from Enum.Parse.
            if (Enum.IsDefined(typeof(QuestActionWithItems), value))
            {
                res = (QuestActionWithItems)Enum.Parse(typeof(QuestActionWithItems), value);
            }
            return res;
        }

        public override Boolean IsObjectsChanged(QuestActionWithItems oldObj, QuestActionWithItems newObj)
        {
            return oldObj != newObj;
        }

        public override void WriteData(BinaryWriter writer, QuestActionWithItems data)
        {
            // The value is truncated to a byte, so the enum's values must fit in 0 to 255 to
            // round-trip through Read.
            writer.Write((Byte)data);
        }

        protected override QuestActionWithItems Read(BinaryReader reader)
        {
            return (QuestActionWithItems)reader.ReadByte();
        }
    }
}

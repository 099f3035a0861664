/*
 * Stores a QuestAction enum value as a single byte and parses text by enum member name. Any text
 * that does not name a member becomes QuestAction.None.
 */
using Common.Enums;
using System;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Common.ByteParser
{
    public class QuestActionDataType : CustomBaseDataType<QuestAction>
    {
        public override Byte Size
        {
            get
            {
                return 1;
            }
        }

        protected override QuestAction DefaultObject
        {
            get
            {
                return QuestAction.None;
            }
        }

        protected override DataType TypeValue
        {
            get
            {
                // The value is tagged as a plain Byte type rather than a dedicated type.
                return DataType.Byte;
            }
        }

        public override QuestAction CustomParse(String value)
        {
            QuestAction res = DefaultObject;
            // IsDefined with a string matches member names exactly, so a numeric string such as
            // "3" or a name in different case falls back to None.
            if (Enum.IsDefined(typeof(QuestAction), value))
            {
                res = (QuestAction)Enum.Parse(typeof(QuestAction), value);
            }
            return res;
        }

        public override Boolean IsObjectsChanged(QuestAction oldObj, QuestAction newObj)
        {
            return oldObj != newObj;
        }

        public override void WriteData(BinaryWriter writer, QuestAction data)
        {
            // The enum is cast to one byte, and Read casts it straight back without checking that
            // the value is defined.
            writer.Write((Byte)data);
        }

        protected override QuestAction Read(BinaryReader reader)
        {
            return (QuestAction)reader.ReadByte();
        }
    }
}

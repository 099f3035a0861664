/*
 * Stores a QuestType enum value as a single byte. Text parsing accepts exact member names only and
 * returns QuestType.None for anything else.
 */
using Common.Enums;
using System;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Common.ByteParser
{
    public class QuestTypeDataType : CustomBaseDataType<QuestType>
    {
        public override Byte Size
        {
            get
            {
                return 1;
            }
        }

        protected override QuestType DefaultObject
        {
            get
            {
                return QuestType.None;
            }
        }

        protected override DataType TypeValue
        {
            get
            {
                return DataType.Byte;
            }
        }

        public override QuestType CustomParse(String value)
        {
            QuestType res = DefaultObject;
            // Checking IsDefined first means Enum.Parse is never reached with unknown text, so bad
            // input silently becomes None.
            if (Enum.IsDefined(typeof(QuestType), value))
            {
                res = (QuestType)Enum.Parse(typeof(QuestType), value);
            }
            return res;
        }

        public override Boolean IsObjectsChanged(QuestType oldObj, QuestType newObj)
        {
            return oldObj != newObj;
        }

        public override void WriteData(BinaryWriter writer, QuestType data)
        {
            // One byte per value, and Read casts that byte back to QuestType, so values above 255
            // would not survive the round trip.
            writer.Write((Byte)data);
        }

        protected override QuestType Read(BinaryReader reader)
        {
            return (QuestType)reader.ReadByte();
        }
    }
}

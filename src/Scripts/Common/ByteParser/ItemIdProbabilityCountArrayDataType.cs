/*
 * Converts arrays of ItemIdProbabilityCount between text, a display string and binary form. Text
 * input holds one entry per line. The binary layout is a UInt16 entry count followed by three
 * 16-bit values per entry: item id, probability, count. Size reports 2, the width of the count
 * prefix, because the number of entries varies.
 */
using System;
using System.IO;
using System.Text;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;

namespace Common.ByteParser
{
    public class ItemIdProbabilityCountArrayDataType : CustomBaseDataType<Types.ItemIdProbabilityCount[]>
    {
        public override Byte Size
        {
            get
            {
                return 2;
            }
        }

        protected override Types.ItemIdProbabilityCount[] DefaultObject
        {
            get
            {
                return new Types.ItemIdProbabilityCount[0];
            }
        }

        protected override DataType TypeValue
        {
            get
            {
                return DataType.ItemIdProbabilityCountArray;
            }
        }

        public override Types.ItemIdProbabilityCount[] CustomParse(String value)
        {
            // Splitting on both CR and LF while dropping empty pieces handles CRLF, LF and blank
            // lines alike, so "a\r\n\r\nb" yields two entries.
            String[] params_str = value.Split(new Char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Types.ItemIdProbabilityCount[] res = new Types.ItemIdProbabilityCount[params_str.Length];
            // Despite its name, itemId here is only the array index.
            for (Int32 itemId = 0; itemId < params_str.Length; itemId++)
            {
                res[itemId] = new Types.ItemIdProbabilityCount(params_str[itemId]);
            }
            return res;
        }

        public override Boolean IsObjectsChanged(Types.ItemIdProbabilityCount[] oldObj, Types.ItemIdProbabilityCount[] newObj)
        {
            // Both arrays must be non-null. A change in length counts as a change; otherwise
            // elements are compared pairwise in order with Equals.
            if (oldObj.Length != newObj.Length)
            {
                return true;
            }

            for (Int32 i = 0; i < oldObj.Length; i++)
            {
                if (!oldObj[i].Equals(newObj[i]))
                {
                    return true;
                }
            }

            return false;
        }

        public override String ToViewString(Types.ItemIdProbabilityCount[] data)
        {
            // A null or empty array is shown as "0".
            if (data == null || data.Length <= 0)
            {
                return "0";
            }

            // The first element is added without a separator and ", " comes before each later one,
            // so three entries show as "a, b, c".
            StringBuilder sb = new StringBuilder(data[0].ToString());
            for (Int32 i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", data[i]);
            }
            return sb.ToString();
        }

        public override void WriteData(BinaryWriter writer, Types.ItemIdProbabilityCount[] data)
        {
            // The count is written as UInt16, so an array must stay below 65536 entries for the
            // prefix to hold its real length.
            writer.Write((UInt16)data.Length);
            foreach (Types.ItemIdProbabilityCount protectorItem in data)
            {
                // Read expects three Int16 values per entry in this same order: item id,
                // probability, count.
                writer.Write(protectorItem.ItemId);
                writer.Write(protectorItem.ProbabilityShort);
                writer.Write(protectorItem.Count);
            }
        }

        protected override Types.ItemIdProbabilityCount[] Read(BinaryReader reader)
        {
            UInt16 len = reader.ReadUInt16();
            Types.ItemIdProbabilityCount[] protectorItems = new Types.ItemIdProbabilityCount[len];
            for (Int32 i = 0; i < len; i++)
            {
                // The arguments are item id, probability, count, matching the write order in
                // WriteData.
                protectorItems[i] = new Types.ItemIdProbabilityCount(
                    reader.ReadInt16(),
                    reader.ReadInt16(),
                    reader.ReadInt16());
            }
            return protectorItems;
        }
    }
}

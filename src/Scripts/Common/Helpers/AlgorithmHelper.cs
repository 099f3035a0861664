/*
 * Converts byte arrays to text, either as lowercase hex with two digits per byte or as the decimal
 * form of the array read as a big-endian unsigned integer.
 */
using System;
using System.Text;

public static class AlgorithmHelper
{
    public static string ByteArrayToString(byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }
        StringBuilder hex = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
            hex.AppendFormat("{0:x2}", b);
        return hex.ToString();
    }

    public static string GetDecimalString(this Byte[] data)
    {
        if (data.Length == 0)
        {
            return "0";
        }

        // 157826/65536 is about 2.408, slightly above log10(256), so the buffer holds enough
        // decimal digits. For example, 2 bytes give (315652+65535)>>16 = 5 digits, enough for
        // 65535.
        var digits = new Byte[(data.Length * 157826 + 65535) >> 16];
        Int32 length = 1;

        for (Int32 dataIdx = 0; dataIdx != data.Length; dataIdx++)
        {
            Int32 dataByte = data[dataIdx];

            Int32 digitsIdx = 0;

            // Digits are stored least significant first; each pass multiplies the running number
            // by 256, adds the byte, and carries until no carry remains.
            while (digitsIdx < length || dataByte != 0)
            {
                Int32 tmp;
                Int32 digit = digits[digitsIdx] * 256 + dataByte;
                dataByte = Math.DivRem(digit, 10, out tmp);

                digits[digitsIdx] = (Byte)tmp;

                digitsIdx++;
            }

            if (digitsIdx > length)
            {
                length = digitsIdx;
            }
        }

        var res = new StringBuilder(length);
        // Digits are emitted in reverse to put the most significant digit first; all-zero input
        // still gives "0" because length starts at 1.
        while (length != 0)
        {
            length--;
            res.Append((Char)('0' + digits[length]));
        }

        return res.ToString();
    }
}

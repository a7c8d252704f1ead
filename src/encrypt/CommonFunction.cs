using System;
using System.Globalization;

namespace RenneBex.encrypt
{
    /// <summary>
    /// Conversions for the MetaStock/AmiBroker files: every number there is a 4-byte Microsoft
    /// Binary Format (MBF) float, and a date is the float (year - 1900) * 10000 + MMDD.
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// MBF keeps the exponent (bias 129) in byte 3 and the sign in the top bit of byte 2;
        /// IEEE keeps the sign first and the exponent with bias 127.
        /// </summary>
        public static float ConvertMbf4ToFloat(byte[] mbf)
        {
            if (mbf[3] == 0)
                return 0;
            int exponent = mbf[3] - 2;
            byte[] ieee = { mbf[0], mbf[1], (byte)((mbf[2] & 0x7F) | ((exponent & 1) << 7)), (byte)((mbf[2] & 0x80) | (exponent >> 1)) };
            return BitConverter.ToSingle(ieee, 0);
        }

        public static byte[] ConvertFloatToMbf4(float value)
        {
            if (value == 0)
                return new byte[4];
            byte[] ieee = BitConverter.GetBytes(value);
            int exponent = ((ieee[3] & 0x7F) << 1) | (ieee[2] >> 7);
            return new byte[] { ieee[0], ieee[1], (byte)((ieee[2] & 0x7F) | (ieee[3] & 0x80)), (byte)(exponent + 2) };
        }

        public static byte[] ieeeFloatToMBFByte(float value)
        {
            return ConvertFloatToMbf4(value);
        }

        public static float DateToSingle(DateTime date)
        {
            return (date.Year - 1900) * 10000 + date.Month * 100 + date.Day;
        }

        // "HHmmss" as the float HHmmss, e.g. "093000" gives 93000.
        public static byte[] timeToMBFByte(string time)
        {
            return ConvertFloatToMbf4(float.Parse(time, CultureInfo.InvariantCulture));
        }

        // A date already in the number form the file keeps, e.g. "261211" in a MASTER record.
        public static byte[] dateToMBFByte(string date)
        {
            return ConvertFloatToMbf4(float.Parse(date, CultureInfo.InvariantCulture));
        }

        // 1261211 (a record date) gives 20261211, the form XMASTER keeps as an integer.
        public static int IntDateFromFloat(float date)
        {
            return (int)date + 19000000;
        }

        public static byte[] IntDateToByte(int date)
        {
            return BitConverter.GetBytes(date);
        }

        public static byte[] intToShort(int value)
        {
            return BitConverter.GetBytes((short)value);
        }

        public static void replaceByte(ref byte[] target, byte[] source, int offset)
        {
            Buffer.BlockCopy(source, 0, target, offset, source.Length);
        }
    }
}

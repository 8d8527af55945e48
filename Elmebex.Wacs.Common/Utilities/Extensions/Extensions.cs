using System;

namespace Elmebex.Wacs.Common.Utilities.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// "0A1B" gives { 0x0A, 0x1B }; an odd last digit is dropped.
        /// </summary>
        public static byte[] ToByteArray(this string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Bit 0 is the lowest bit of the first byte, bit 8 the lowest of the second; a bit past
        /// the last byte reads false.
        /// </summary>
        public static bool GetBit(this byte[] bytes, int bitIndex)
        {
            int byteIndex = bitIndex / 8;
            return byteIndex < bytes.Length && (bytes[byteIndex] & (1 << (bitIndex % 8))) != 0;
        }
    }
}

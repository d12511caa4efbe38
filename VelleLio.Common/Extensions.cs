using System;
using System.Text;

namespace VelleLio.Common
{
    /// <summary>
    /// Extension methods shared by the common types.
    /// </summary>
    public static class Extensions
    {
        static readonly uint[] crcTable = CreateCrcTable();

        static uint[] CreateCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        /// <summary>
        /// Returns the CRC-32 (the polynomial zlib uses) of the text's UTF-8 bytes as a
        /// non-negative number.
        /// </summary>
        public static long CRC32(this string text)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(text))
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }

        /// <summary>
        /// Converts the time to local time; null stays null.
        /// </summary>
        public static DateTime? ToLocalTime(this DateTime? time)
        {
            return time.HasValue ? time.Value.ToLocalTime() : (DateTime?)null;
        }

        /// <summary>
        /// Converts the time to UTC; null stays null.
        /// </summary>
        public static DateTime? ToUniversalTime(this DateTime? time)
        {
            return time.HasValue ? time.Value.ToUniversalTime() : (DateTime?)null;
        }

        /// <summary>
        /// Removes the bpt, ept and ph tags from the text, as SegmentHelper.RemoveXliffTags does.
        /// </summary>
        public static string RemoveTags(this string text)
        {
            return SegmentHelper.RemoveXliffTags(text);
        }
    }
}

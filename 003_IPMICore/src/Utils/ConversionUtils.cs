using System.Text;

namespace IPMICore.Utils
{
    /// <summary>
    /// Byte helpers for the packet code. Multi-byte numbers are little-endian, as IPMI sends record
    /// IDs, counts and sequence numbers.
    /// </summary>
    static class ConversionUtils
    {
        public static int ByteToInt(byte[] data, int offset, int length)
        {
            int value = 0;
            for (int i = length - 1; i >= 0; i--)
            {
                value = (value << 8) | data[offset + i];
            }
            return value;
        }

        public static void IntToByte(byte[] data, int offset, int value)
        {
            for (int i = 0; i < 4; i++)
            {
                data[offset + i] = (byte)(value >> (8 * i));
            }
        }

        public static bool IsBitSet(byte value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }

        public static byte[] GetBytes(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// A BCD version byte with the major digit in the low nibble as text: 0x51 gives "1.5".
        /// </summary>
        public static string VersionText(byte version)
        {
            return (version & 0x0F) + "." + (version >> 4);
        }

        public static string NewString(byte[] data, int offset, int length)
        {
            return Encoding.ASCII.GetString(data, offset, length);
        }
    }
}

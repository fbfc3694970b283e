/*
 * Converts bytes to Base32 text and back through an int bit buffer: eight bits in and five out
 * when encoding, five in and eight out when decoding.
 */
using System;
using System.Text;

namespace SELVILOR.SDK.Common
{
    /// <summary>
    /// RFC 4648 Base32 (alphabet A-Z, 2-7).
    /// </summary>
    public static class Base32
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string ToBase32String(byte[] data, bool addPadding)
        {
            var sb = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (var b in data)
            {
                // Old bits can shift out of the int harmlessly, since each read masks only the low
                // bits still needed.
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    sb.Append(Alphabet[(buffer >> bits) & 31]);
                }
            }
            // The last one to four bits are left-aligned and zero-filled; one byte 0xFF gives 31
            // ('7'), then 11100 = 28 ('4'), so "74".
            if (bits > 0)
                sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            while (addPadding && sb.Length % 8 != 0)
                sb.Append('=');
            return sb.ToString();
        }

        public static byte[] FromBase32String(string text)
        {
            text = text.TrimEnd('=');
            // Five bits per character, rounded down, drops the encoder's fill bits: "74" gives 10
            // / 8 = 1 byte.
            var ret = new byte[text.Length * 5 / 8];
            int buffer = 0, bits = 0, n = 0;
            foreach (var c in text)
            {
                int v = Alphabet.IndexOf(char.ToUpperInvariant(c));
                if (v < 0)
                    throw new FormatException("Invalid Base32 character: " + c);
                buffer = (buffer << 5) | v;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    ret[n++] = (byte)(buffer >> bits);
                }
            }
            return ret;
        }
    }
}

/*
 * Turns a string dictionary into one Base32 text and back. Hide writes each key and value with
 * itemSep between them and pairSep between pairs, gets the bytes with Encoding.Default, and
 * Base32-encodes them. UnHide runs the same steps in reverse. A null input gives an empty string
 * or an empty dictionary instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SELVILOR.SDK.Common
{
    public static class Obfuscation
    {
        public static string pairSep = Convert.ToChar(194).ToString();
        public static string itemSep = Convert.ToChar(193).ToString();

        public static string Hide(Dictionary<string, string> input)
        {
            if (input == null)
                return "";

            // Pairs come out in dictionary enumeration order, e.g. {u:a, p:b} becomes u, itemSep,
            // a, pairSep, p, itemSep, b.
            var t = string.Join(pairSep, input.Select(i => i.Key + itemSep + i.Value).ToArray());

            var b = Encoding.Default.GetBytes(t);

            var r = Base32.ToBase32String(b, false);

            return r;
        }

        public static Dictionary<string, string> UnHide(string input)
        {
            if (input == null)
                return new Dictionary<string, string>();

            var b = Base32.FromBase32String(input);

            var t = Encoding.Default.GetString(b);

            var ret = new Dictionary<string, string>();

            // A segment without itemSep makes a[1] throw, a repeated key makes ret.Add throw, and
            // text after a second itemSep in one segment is dropped.
            t.Split(pairSep.ToCharArray()[0])
                .ToArray()
                .Select(i => { var a = i.Split(itemSep.ToCharArray()[0]); return new KeyValuePair<string, string>(a[0], a[1]); })
                .ToList()
                .ForEach(i => ret.Add(i.Key, i.Value));

            return ret;
           
        }

        /// <summary>
        /// Reads two hex digits per byte, e.g. "0aff" gives {10, 255}; an odd length makes the last
        /// Substring throw.
        /// </summary>
        private static byte[] StringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }
    }
}

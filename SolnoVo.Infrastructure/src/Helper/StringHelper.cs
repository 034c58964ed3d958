using System;
using System.Collections.Generic;

namespace SolnoVo.Infrastructure.Helper
{
    /// <summary>
    /// String helpers used by the printers' receipt layouts.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Cuts the text into pieces of at most length characters, in order. An empty text gives
        /// one empty piece, so the first piece can always be read.
        /// </summary>
        public static List<string> SplitString(string str, int length)
        {
            var list = new List<string>();
            int index = 0;
            do
            {
                list.Add(str.Substring(index, Math.Min(length, str.Length - index)));
                index += length;
            } while (index < str.Length);
            return list;
        }

        /// <summary>
        /// Covers count characters from start with the given character, to mask a phone, ID or
        /// coupon number on screen; a shorter text is covered up to its end.
        /// </summary>
        public static string CoverWithChar(this string str, int start, int count, char c)
        {
            if (string.IsNullOrEmpty(str) || start >= str.Length) return str;
            count = Math.Min(count, str.Length - start);
            return str.Substring(0, start) + new string(c, count) + str.Substring(start + count);
        }
    }
}

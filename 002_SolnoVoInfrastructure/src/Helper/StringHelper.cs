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
    }
}

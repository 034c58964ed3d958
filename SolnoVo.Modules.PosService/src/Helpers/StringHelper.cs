/*
 * Turns values into fixed-width character arrays for the terminal request message. Numbers are
 * left-padded with zeros and text is right-padded with spaces.
 */
using System;

namespace SolnoVo.Modules.PosService.Helpers
{
    /// <summary>
    /// 字符串帮助类
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// 数字补零
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static char[] PadNString(string str, int length)
        {
            // Input longer than length throws; for example "123" at length 5 gives "00123".
            if (str.Length > length)
                throw new ArgumentException("超出最大长度:" + length, str);

            return str.PadLeft(length, '0').ToCharArray();
        }
        /// <summary>
        /// 字母字符空格操作
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static char[] PadANString(string str, int length)
        {
            // Null becomes empty, so the result is length spaces.
            if (str is null)
            {
                str = "";
            }

            return PadANSString(str, length);
        }
        /// <summary>
        /// 字母空格
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static char[] PadANSString(string str, int length)
        {
            // Input longer than length throws ArgumentException.
            if (str.Length > length)
                throw new ArgumentException("超出最大长度:" + length, str);

            if (str.Length == length)
                return str.ToCharArray();

            // For example "AB" at length 4 gives "AB  ". Input of exactly the requested length was
            // already returned unpadded above.
            char[] ch = new char[length];
            str = str.PadRight(length, ' ');
            Array.Copy(str.ToCharArray(), ch, str.Length);
            return ch;
        }
    }
}

namespace SolnoVo.Modules.PrinterService
{
    /// <summary>
    /// ESC/POS text commands for the line-mode receipt printers, returned as strings of one char
    /// per byte.
    /// </summary>
    public static class LptHelper
    {
        /// <summary>
        /// ESC ! n: print mode. Bits: 0 small font, 3 bold, 4 double height, 5 double width, 7
        /// underline.
        /// </summary>
        public static string Set_Font(bool smallFont, bool bold, bool doubleHeight, bool doubleWidth, bool underline)
        {
            int n = (smallFont ? 0x01 : 0) | (bold ? 0x08 : 0) | (doubleHeight ? 0x10 : 0) | (doubleWidth ? 0x20 : 0) | (underline ? 0x80 : 0);
            return "\x1B!" + (char)n;
        }

        /// <summary>
        /// GS ! n: character magnification, 1 for normal size; the width goes in the high nibble
        /// and the height in the low one.
        /// </summary>
        public static string Set_HeightWidth(int height, int width)
        {
            return "\x1D!" + (char)(((width - 1) << 4) | (height - 1));
        }

        /// <summary>
        /// ESC D n NUL: one horizontal tab stop at column n; the following "\t" moves there.
        /// </summary>
        public static string Set_Distance(int distance)
        {
            return Set_Distance(new int[] { distance });
        }

        /// <summary>
        /// ESC D n1 ... nk NUL: tab stops at the given columns, in ascending order.
        /// </summary>
        public static string Set_Distance(int[] distances)
        {
            string command = "\x1B" + "D";
            foreach (int distance in distances)
            {
                command += (char)distance;
            }
            return command + (char)0;
        }
    }
}

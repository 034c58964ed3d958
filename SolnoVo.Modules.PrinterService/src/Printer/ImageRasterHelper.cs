using System.Drawing;

namespace SolnoVo.Modules.PrinterService.Printer
{
    /// <summary>
    /// Turns a bitmap into the parameters and data of ESC/POS GS * (define downloaded bit image).
    /// </summary>
    public static class ImageRasterHelper
    {
        /// <summary>
        /// Returns x, y and then x*8 columns of y bytes each, top dot in the high bit, where x and
        /// y are the width and height in units of 8 dots. With mono a dot is printed for a pixel
        /// darker than mid-grey; without it, for any pixel that isn't white.
        /// </summary>
        public static byte[] ConvertBitmap(Bitmap bitmap, bool mono)
        {
            int x = (bitmap.Width + 7) / 8;
            int y = (bitmap.Height + 7) / 8;
            byte[] data = new byte[2 + x * 8 * y];
            data[0] = (byte)x;
            data[1] = (byte)y;
            for (int column = 0; column < bitmap.Width; column++)
            {
                for (int row = 0; row < bitmap.Height; row++)
                {
                    Color color = bitmap.GetPixel(column, row);
                    float brightness = color.GetBrightness();
                    if (color.A > 0 && (mono ? brightness < 0.5f : brightness < 1f))
                    {
                        data[2 + column * y + row / 8] |= (byte)(0x80 >> (row % 8));
                    }
                }
            }
            return data;
        }
    }
}

/*
 * Converts an image into a byte stream for a dot printer and can place tab-positioned text lines
 * beside the image. Every overload copies the image into a Bitmap, emits a fixed three-byte
 * prefix, and then cuts the picture into horizontal bands 24 pixels tall. Each band becomes a
 * five-byte header followed by three bytes per pixel column, each bit of which is one dark or
 * light dot. Optional text strings, built from LptHelper settings, a tab and content and then
 * encoded in GB2312, go before or after each band, and each band ends with 0x0A. All pieces are
 * collected in order as bt chunks and finally concatenated into one array.
 */
using System.Collections.Generic;
using System.Drawing;


namespace SolnoVo.Modules.PrinterService
{
    //创建方法打印二维码
    class bt
    {
        /// <summary>
        /// One chunk of output; chunks keep their insertion order and are joined into the result at
        /// the end.
        /// </summary>
        public byte[] b;
    }

    /// <summary>
    /// The five overloads share the band encoding and differ in how many bands they emit and in
    /// which text they place before or after each band.
    /// </summary>
    public class printQR
    {
        //一个参数
        public static byte[] GetImageByte(Image img)
        {
            //定义一个存入响应的byte[]的泛型
            List<bt> List = new List<bt>();
            // Pixels are read from this copy through GetPixel, so the caller's Image object is
            // never modified.
            Bitmap myBitmap = new Bitmap(img);

            //添加头数据的byte
            string newLineStr = "";
            // The prefix is built as a string and copied char by char into bytes; each char is
            // below 256, so the byte cast loses nothing.
            newLineStr += (char)27;
            newLineStr += '3';
            newLineStr += (char)0;
            byte[] GSV0S = new byte[newLineStr.Length];
            for (int i = 0; i < newLineStr.Length; i++)
            {
                GSV0S[i] = (byte)newLineStr[i];
            }
            List.Add(new bt { b = GSV0S });

            //添加为不能分割成完整图像字节数组
            byte[] GSV0 = new byte[5] { 27, 42, 33, (byte)(myBitmap.Width % 256), (byte)(myBitmap.Width / 256) };

            // Height/24+1 always adds one band. For example, height 48 gives 3 bands, and the last
            // one is all zero bits because every row is past the bottom.
            for (int j = 0; j < (myBitmap.Height / 24 + 1); j++)
            {
                //添加各行头字节数组
                List.Add(new bt { b = GSV0 });

                // Each band is written column by column, from x = 0 to Width-1.
                for (int i = 0; i < myBitmap.Width; i++)
                {
                    // Three bytes hold 24 vertical dots, so a band of width W adds 3·W data bytes
                    // after its header.
                    byte[] picbyte = new byte[3];
                    for (int k = 0; k < 24; ++k)
                    {
                        // Rows beyond the image height leave their bits at zero, so a partial last
                        // band is padded with light dots.
                        if (j * 24 + k < myBitmap.Height)   //防止实际高度小于for循环高度
                        {
                            Color mycolor = myBitmap.GetPixel(i, j * 24 + k);
                            // Only the red channel decides darkness. A pixel with red below 125
                            // sets its bit even if its green or blue is high.
                            if (mycolor.R < 125)
                            {
                                // Row k within the band sets byte k/8 and bit 0x80>>(k%8). For
                                // example, k = 10 sets bit 0x20 of byte 1, so the top row lands in
                                // the highest bit of the first byte.
                                picbyte[k / 8] += (byte)(0x80 >> (k % 8));//255 = 11111111,0x80=128=1000 0000
                            }
                        }
                    }
                    //添加各行响应数据
                    List.Add(new bt { b = picbyte });
                }
                //添加换行
                byte[] newLine = new byte[] { 0x0A };
                // Every band, including the padding band, ends with a single 0x0A byte.
                List.Add(new bt { b = newLine });
            }
            // The first pass sums chunk lengths so the result array can be allocated once at its
            // exact size.
            int allLength = 0;
            //计算总长度
            foreach (bt sourse in List)
            {
                allLength += sourse.b.Length;
            }
            //定义总数组
            byte[] backresult = new byte[allLength];

            // The second pass copies the chunks back to back, with now advancing by each chunk's
            // length.
            int now = 0;
            //now是个index值，表示每次开始的位置
            foreach (bt sourse in List)
            {
                sourse.b.CopyTo(backresult, now);
                now += sourse.b.Length;
            }
            // No extra 0x0A is added after the last band in this overload.
            return backresult;
        }

        //1个参数，2为行间距
        public static byte[] GetImageByte(Image img, int distance)
        {
            // Same band layout as the single-argument overload, with a tab-positioning string
            // placed before each band's image.
            string str = "";
            //创建空格数组
            List<byte[]> Nulllist = new List<byte[]>();
            //定义一个存入响应的byte[]的泛型
            List<bt> List = new List<bt>();
            Bitmap myBitmap = new Bitmap(img);

            //添加空格数组
            for (int i = 0; i < myBitmap.Height / 24 + 1; i++)
            {
                // The string holds LptHelper font, size and distance settings followed by a tab.
                // Because distance never changes, every band gets the same bytes.
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                str += LptHelper.Set_Distance(new int[] { distance });
                str += '\t';
                // The GB2312 bytes for each band are stored in Nulllist, and entry j is later used
                // in front of band j.
                Nulllist.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }

            //添加头数据的byte
            string newLineStr = "";
            newLineStr += (char)27;
            newLineStr += '3';
            newLineStr += (char)0;
            byte[] GSV0S = new byte[newLineStr.Length];
            for (int i = 0; i < newLineStr.Length; i++)
            {
                GSV0S[i] = (byte)newLineStr[i];
            }
            List.Add(new bt { b = GSV0S });

            //添加为不能分割成完整图像字节数组
            for (int j = 0; j < (myBitmap.Height / 24 + 1); j++)
            {
                // Nulllist holds exactly Height/24+1 entries, which matches the band loop, so
                // index j is always present.
                List.Add(new bt { b = Nulllist[j] });         //添加空格数组

                // The width header is rebuilt for each band with the same values. The width is
                // split low byte first, so width 300 gives the bytes 44 and 1.
                byte[] GSV0 = new byte[5] { 27, 42, 33, (byte)(myBitmap.Width % 256), (byte)(myBitmap.Width / 256) };

                //添加各行头字节数组
                List.Add(new bt { b = GSV0 });

                // Pixel packing is the same as in the single-argument overload: three bytes per
                // column, top row in the highest bit.
                for (int i = 0; i < myBitmap.Width; i++)
                {
                    byte[] picbyte = new byte[3];
                    for (int k = 0; k < 24; ++k)
                    {
                        if (j * 24 + k < myBitmap.Height)   //防止实际高度小于for循环高度
                        {
                            Color mycolor = myBitmap.GetPixel(i, j * 24 + k);
                            if (mycolor.R < 125)
                            {
                                picbyte[k / 8] += (byte)(0x80 >> (k % 8));//255 = 11111111,0x80=128=1000 0000
                            }
                        }
                    }

                    //添加各行响应数据
                    List.Add(new bt { b = picbyte });
                }
                //添加换行
                byte[] newLine = new byte[] { 0x0A };
                // Each band ends with 0x0A after its pixel data.
                List.Add(new bt { b = newLine });
            }
            // Chunks are joined into a single array exactly as in the other overloads.
            int allLength = 0;
            //计算总长度
            foreach (bt sourse in List)
            {
                allLength += sourse.b.Length;
            }
            //定义总数组
            byte[] backresult = new byte[allLength];

            int now = 0;
            //now是个index值，表示每次开始的位置
            foreach (bt sourse in List)
            {
                sourse.b.CopyTo(backresult, now);
                now += sourse.b.Length;
            }
            return backresult;
        }

        //1个图，两个字符串
        public static byte[] GetImageByte(Image img, List<string> Content, int start_postion)
        {
            // The image is followed on each band by one line of Content, placed at the tab stop
            // start_postion. A band with no matching Content entry gets no text.
            string str = "";
            //创建空格数组
            List<byte[]> Nulllist = new List<byte[]>();
            //定义一个存入响应的byte[]的泛型
            List<bt> List = new List<bt>();
            // This overload uses the ceiling of height/24 for its band count, so no all-blank band
            // is added.
            Bitmap myBitmap = new Bitmap(img);


            //添加空格数组
            for (int i = 0; i < (myBitmap.Height + 23) / 24; i++)
            {
                // Each text line starts with the same LptHelper settings and then moves to the tab
                // stop start_postion.
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                str += LptHelper.Set_Distance(new int[] { start_postion });
                str += '\t';
                // Line i takes Content[i] when it exists; bands beyond the list get only the
                // settings and the tab. Surplus Content entries are never printed.
                str += (i < Content.Count ? Content[i] : "");

                // The band text is encoded in GB2312, so characters that charset lacks are
                // replaced during encoding.
                Nulllist.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }

            //添加头数据的byte
            string newLineStr = "";
            newLineStr += (char)27;
            newLineStr += '3';
            newLineStr += (char)0;
            byte[] GSV0S = new byte[newLineStr.Length];
            for (int i = 0; i < newLineStr.Length; i++)
            {
                GSV0S[i] = (byte)newLineStr[i];
            }
            // Unlike the overloads that use Nulllist as a prefix, the text here is added after the
            // band's pixels, on the same line.
            List.Add(new bt { b = GSV0S });


            //添加不能分割成完整图像字节数组
            byte[] GSV0 = new byte[5] { 27, 42, 33, (byte)(myBitmap.Width % 256), (byte)(myBitmap.Width / 256) };
            // (Height+23)/24 rounds up. Height 48 gives 2 bands, and height 50 gives 3, the last
            // with 22 blank rows.
            for (int j = 0; j < ((myBitmap.Height + 23) / 24); j++)
            {

                //添加各行头字节数组
                List.Add(new bt { b = GSV0 });

                for (int i = 0; i < myBitmap.Width; i++)
                {
                    // Pixel bytes are packed exactly as in the other overloads.
                    byte[] picbyte = new byte[3];
                    for (int k = 0; k < 24; ++k)
                    {
                        if (j * 24 + k < myBitmap.Height)   //防止实际高度小于for循环高度
                        {
                            Color mycolor = myBitmap.GetPixel(i, j * 24 + k);
                            if (mycolor.R < 125)
                            {
                                picbyte[k / 8] += (byte)(0x80 >> (k % 8));//255 = 11111111,0x80=128=1000 0000
                            }
                        }
                    }

                    //添加各行响应数据
                    List.Add(new bt { b = picbyte });
                }
                //添加响应文字
                List.Add(new bt { b = Nulllist[j] });
                //添加换行
                byte[] newLine = new byte[] { 0x0A };
                // Each band ends with 0x0A after its pixels and text.
                List.Add(new bt { b = newLine });
            }
            // An extra 0x0A follows the last band, giving one empty line after the block.
            byte[] newLineALL = new byte[] { 0x0A };
            List.Add(new bt { b = newLineALL });



            // All chunks are concatenated into the result as in the other overloads.
            int allLength = 0;
            //计算总长度
            foreach (bt sourse in List)
            {
                allLength += sourse.b.Length;
            }
            //定义总数组
            byte[] backresult = new byte[allLength];

            int now = 0;
            //now是个index值，表示每次开始的位置
            foreach (bt sourse in List)
            {
                sourse.b.CopyTo(backresult, now);
                now += sourse.b.Length;
            }
            return backresult;
        }

        //2个字符串，图，n为图片开始位置
        public static byte[] GetImageByte(List<string> FContent, Image img, List<string> BContent, int Fstartposition, int Bstartposition)
        {
            // Places FContent before and BContent after each band, each line at its own tab stop.
            string str = "";
            //创建空格数组
            List<byte[]> Bgap = new List<byte[]>();
            // Fgap and Bgap each get one entry per band, so the indexes j used in the band loop
            // always exist.
            List<byte[]> Fgap = new List<byte[]>();
            //定义一个存入响应的byte[]的泛型
            List<bt> List = new List<bt>();
            Bitmap myBitmap = new Bitmap(img);



            //添加结尾文字数组
            for (int i = 0; i < (myBitmap.Height + 23) / 24; i++)
            {
                // Trailing lines use Bstartposition; bands with no BContent entry get only the
                // settings and the tab.
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                str += LptHelper.Set_Distance(new int[] { Bstartposition });
                str += '\t';
                str += (i < BContent.Count ? BContent[i] : "");

                Bgap.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }

            //添加开头空格数组
            for (int i = 0; i < (myBitmap.Height + 23) / 24; i++)
            {
                // Leading lines use Fstartposition and FContent, with the same rule for missing
                // entries.
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                str += LptHelper.Set_Distance(new int[] { Fstartposition });
                str += '\t';
                str += (i < FContent.Count ? FContent[i] : "");

                Fgap.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }


            //添加头数据的byte
            string newLineStr = "";
            newLineStr += (char)27;
            newLineStr += '3';
            newLineStr += (char)0;
            byte[] GSV0S = new byte[newLineStr.Length];
            for (int i = 0; i < newLineStr.Length; i++)
            {
                GSV0S[i] = (byte)newLineStr[i];
            }
            // The fixed prefix goes out before any text, so it comes ahead of the first band's
            // leading line.
            List.Add(new bt { b = GSV0S });




            //添加不能分割成完整图像字节数组
            for (int j = 0; j < ((myBitmap.Height + 23) / 24); j++)
            {
                //添加开头空格
                List.Add(new bt { b = Fgap[j] });

                // Order within a band is leading text, then the width header, then the pixel
                // columns, then trailing text, then 0x0A.
                byte[] GSV0 = new byte[5] { 27, 42, 33, (byte)(myBitmap.Width % 256), (byte)(myBitmap.Width / 256) };

                //添加各行头字节数组
                List.Add(new bt { b = GSV0 });

                for (int i = 0; i < myBitmap.Width; i++)
                {
                    // The 24-dot columns are packed as in the other overloads.
                    byte[] picbyte = new byte[3];
                    for (int k = 0; k < 24; ++k)
                    {
                        if (j * 24 + k < myBitmap.Height)   //防止实际高度小于for循环高度
                        {
                            Color mycolor = myBitmap.GetPixel(i, j * 24 + k);
                            if (mycolor.R < 125)
                            {
                                picbyte[k / 8] += (byte)(0x80 >> (k % 8));//255 = 11111111,0x80=128=1000 0000
                            }
                        }
                    }

                    //添加各行响应数据
                    List.Add(new bt { b = picbyte });
                }
                //添加响应文字
                List.Add(new bt { b = Bgap[j] });
                //添加换行
                byte[] newLine = new byte[] { 0x0A };
                // This ends the band after both text pieces.
                List.Add(new bt { b = newLine });
            }
            // A final 0x0A follows the block, as in the three-argument overload.
            byte[] newLineALL = new byte[] { 0x0A };
            List.Add(new bt { b = newLineALL });



            // The pieces are joined into one array in the order they were added.
            int allLength = 0;
            //计算总长度
            foreach (bt sourse in List)
            {
                allLength += sourse.b.Length;
            }
            //定义总数组
            byte[] backresult = new byte[allLength];

            int now = 0;
            //now是个index值，表示每次开始的位置
            foreach (bt sourse in List)
            {
                sourse.b.CopyTo(backresult, now);
                now += sourse.b.Length;
            }
            return backresult;
        }

        //1个字符串，图，n为图片开始位置
        public static byte[] GetImageByte(Image img, List<string> BContent, int Fstartposition, int Bstartposition)
        {
            // Like the overload above, except there is no leading content: each band starts with a
            // single space at Fstartposition. This overload also uses the Height/24+1 band count.
            string str = "";
            //创建空格数组
            List<byte[]> Bgap = new List<byte[]>();
            List<byte[]> Fgap = new List<byte[]>();
            //定义一个存入响应的byte[]的泛型
            List<bt> List = new List<bt>();
            Bitmap myBitmap = new Bitmap(img);



            //添加结尾文字数组
            for (int i = 0; i < myBitmap.Height / 24 + 1; i++)
            {
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                // The trailing tab stop is counted back from 34. For example, Bstartposition 10
                // puts the text at distance 24.
                str += LptHelper.Set_Distance(new int[] { 34 - Bstartposition });
                str += '\t';
                // BContent[i] is read without a count check, so BContent must hold at least
                // Height/24+1 entries, one of them for the extra band.
                str += BContent[i];

                Bgap.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }

            //添加开头空格数组
            for (int i = 0; i < myBitmap.Height / 24 + 1; i++)
            {
                str += LptHelper.Set_Font(true, true, true, true, false);
                str += LptHelper.Set_HeightWidth(1, 1);
                str += LptHelper.Set_Distance(new int[] { Fstartposition });
                str += '\t';
                // Each leading line carries only a single space after the tab.
                str += " ";

                Fgap.Add(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));
                str = "";
            }


            //添加头数据的byte
            string newLineStr = "";
            newLineStr += (char)27;
            newLineStr += '3';
            newLineStr += (char)0;
            byte[] GSV0S = new byte[newLineStr.Length];
            for (int i = 0; i < newLineStr.Length; i++)
            {
                GSV0S[i] = (byte)newLineStr[i];
            }
            // The prefix is emitted once, before the first band's leading space line.
            List.Add(new bt { b = GSV0S });




            //添加不能分割成完整图像字节数组
            for (int j = 0; j < myBitmap.Height / 24 + 1; j++)
            {
                //添加开头空格
                List.Add(new bt { b = Fgap[j] });

                // Each band is laid out as leading space, width header, pixel columns, trailing
                // text, then 0x0A.
                byte[] GSV0 = new byte[5] { 27, 42, 33, (byte)(myBitmap.Width % 256), (byte)(myBitmap.Width / 256) };

                //添加各行头字节数组
                List.Add(new bt { b = GSV0 });

                for (int i = 0; i < myBitmap.Width; i++)
                {
                    // Pixels are packed as in the other overloads.
                    byte[] picbyte = new byte[3];
                    for (int k = 0; k < 24; ++k)
                    {
                        if (j * 24 + k < myBitmap.Height)   //防止实际高度小于for循环高度
                        {
                            Color mycolor = myBitmap.GetPixel(i, j * 24 + k);
                            if (mycolor.R < 125)
                            {
                                picbyte[k / 8] += (byte)(0x80 >> (k % 8));//255 = 11111111,0x80=128=1000 0000
                            }
                        }
                    }

                    //添加各行响应数据
                    List.Add(new bt { b = picbyte });
                }
                //添加响应文字
                List.Add(new bt { b = Bgap[j] });
                //添加换行
                byte[] newLine = new byte[] { 0x0A };
                List.Add(new bt { b = newLine });
            }
            // A closing 0x0A follows the last band.
            byte[] newLineALL = new byte[] { 0x0A };
            List.Add(new bt { b = newLineALL });



            // The result is the concatenation of all chunks in their insertion order.
            int allLength = 0;
            //计算总长度
            foreach (bt sourse in List)
            {
                allLength += sourse.b.Length;
            }
            //定义总数组
            byte[] backresult = new byte[allLength];

            int now = 0;
            //now是个index值，表示每次开始的位置
            foreach (bt sourse in List)
            {
                sourse.b.CopyTo(backresult, now);
                now += sourse.b.Length;
            }
            return backresult;
        }
    }
}

using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Text;
using ThoughtWorks.QRCode.Codec;

namespace SolnoVo.Modules.Pay.Helper
{
    /// <summary>
    /// 二微码生成工具类
    /// </summary>
    class QrCodeHelper
    {
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// 生成二微码
        /// </summary>
        /// <param name="qrString"></param>
        /// <returns></returns>
        public static BitmapSource CreateQrCode(string qrString)
        {
            // Byte mode with GB2312 lets Chinese text in the payload be encoded.
            var enCode = new QRCodeEncoder();//实例加密类 Ecode
            enCode.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;//Ecode 加密方式(枚举)
            // Each module is drawn as 4 pixels; the image is resized to 192 by 192 below anyway.
            enCode.QRCodeScale = 4;//大小1--50
            // Version 0 lets the encoder pick the smallest version that fits the payload.
            enCode.QRCodeVersion = 0;//版本类型
            enCode.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;//错误校正程度
            var bitmap = enCode.Encode(qrString, Encoding.GetEncoding("GB2312"));
            // Fixed on-screen size, whatever the module count of the chosen version.
            var res = new Bitmap(bitmap, 192, 192);
            // GetHbitmap creates a GDI handle, deleted once the BitmapSource has copied it; both
            // Bitmaps are disposed as well.
            var hBitmap = res.GetHbitmap();
            BitmapSource result;
            try
            {
                result = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
                res.Dispose();
                bitmap.Dispose();
            }
            //将Bitmap转换为BitmapSource
            return result;
        }
    }
}

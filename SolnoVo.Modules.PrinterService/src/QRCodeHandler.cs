/*
 * Turns a text string into a QR code image with the ThoughtWorks QRCodeEncoder. Strings passed in
 * by the caller choose the encode mode and the error-correction level. Both methods follow the
 * same steps and differ only in the text encoding used to turn the string into bytes: GB2312 in
 * CreateQRCode and UTF-8 in CreateQRCodeUTF8.
 */
using System;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;

namespace SolnoVo.Modules.PrinterService
{
    public class QRCodeHandler
    {
        /// <summary>
        /// 生成QRCode图片
        /// </summary>
        /// <param name="QRString">二维码数据源</param>
        /// <returns>二维码图片</returns>
        public static Image CreateQRCode(string QRString, string QRCodeEncodeMode, short QRCodeScale, int QRCodeVersion, string QRCodeErrorCorrect)
        {
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            // An unrecognised or null mode string falls back to BYTE, the same as "Byte"; matching
            // is exact and case-sensitive, so "byte" also ends up as BYTE.
            switch (QRCodeEncodeMode)
            {
                case "Byte":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                    break;
                case "AlphaNumeric":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                    break;
                case "Numeric":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                    break;
                default:
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                    break;
            }

            // Scale and version go to the encoder exactly as given; this method does no range
            // check on them.
            qrCodeEncoder.QRCodeScale = QRCodeScale;//QRCodeScale=要生成图片的尺寸
            qrCodeEncoder.QRCodeVersion = QRCodeVersion;
            // Any value other than "L", "M" or "Q", including null or lowercase letters, selects
            // level H.
            switch (QRCodeErrorCorrect)
            {
                case "L":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
                    break;
                case "M":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                    break;
                case "Q":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
                    break;
                case "H":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                    break;
                default:
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                    break;
            }
            // The text is converted to GB2312 bytes before encoding, so a scanner that reads the
            // data as another charset may show non-ASCII text differently.
            return qrCodeEncoder.Encode(QRString, System.Text.Encoding.GetEncoding("GB2312"));
        }
        /// <summary>
        /// Identical to CreateQRCode step for step, except for the text encoding used in the last
        /// step.
        /// </summary>
        public static Image CreateQRCodeUTF8(string QRString, string QRCodeEncodeMode, short QRCodeScale, int QRCodeVersion, string QRCodeErrorCorrect)
        {
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            switch (QRCodeEncodeMode)
            {
                case "Byte":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                    break;
                case "AlphaNumeric":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                    break;
                case "Numeric":
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                    break;
                default:
                    qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                    break;
            }

            qrCodeEncoder.QRCodeScale = QRCodeScale;//QRCodeScale=要生成图片的尺寸
            qrCodeEncoder.QRCodeVersion = QRCodeVersion;
            switch (QRCodeErrorCorrect)
            {
                case "L":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
                    break;
                case "M":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                    break;
                case "Q":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
                    break;
                case "H":
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                    break;
                default:
                    qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                    break;
            }
            // UTF-8 is the only difference from CreateQRCode.
            return qrCodeEncoder.Encode(QRString, System.Text.Encoding.UTF8);
        }
    }
}

// Stand-in for the ThoughtWorks.QRCode library (not served by a registry here): only the members
// that the printer service's QRCodeHandler calls, handing the encoding and drawing to the QRCoder package.
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        // Same order as QRCoder's ECCLevel, so the value casts across.
        public enum ERROR_CORRECTION { L, M, Q, H }

        // QRCoder picks the smallest mode that holds the data, so the mode set here is not passed on.
        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public short QRCodeScale { get; set; }
        // 0 lets the encoder pick the smallest version that holds the data.
        public int QRCodeVersion { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        public Bitmap Encode(string content, Encoding encoding)
        {
            // The text's bytes in the given encoding go into the code as they are: ISO-8859-1 maps each byte to one char and back.
            string bytes = Encoding.GetEncoding("ISO-8859-1").GetString(encoding.GetBytes(content));
            QRCodeData data = new QRCodeGenerator().CreateQrCode(bytes, (QRCodeGenerator.ECCLevel)QRCodeErrorCorrect, false, false,
                QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1);
            return new QRCoder.QRCode(data).GetGraphic(QRCodeScale, Color.Black, Color.White, false);
        }
    }
}

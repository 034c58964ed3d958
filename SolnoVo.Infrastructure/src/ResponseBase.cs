/*
 * Base for fixed-length reply messages; it decodes the whole message, or byte ranges within it, as
 * GBK text.
 */
using System.Text;

namespace SolnoVo.Infrastructure
{
    /// <summary>
    /// 定长应答报文基类：偏移量和长度均按字节计，文本按GBK解码
    /// </summary>
    public abstract class ResponseBase
    {
        private static readonly Encoding GbkEncoding = Encoding.GetEncoding("GBK");

        /// <summary>
        /// 整个应答报文转为文本，去掉末尾的空字节
        /// </summary>
        protected string ConvertString(byte[] data)
        {
            return GbkEncoding.GetString(data).TrimEnd('\0');
        }

        /// <summary>
        /// 截取从start起len个字节的文本
        /// </summary>
        protected string SubstringResponse(byte[] data, int start, int len)
        {
            // start and len count bytes, not characters: a Chinese character takes two GBK bytes,
            // so a 10-byte field holds at most 5.
            return GbkEncoding.GetString(data, start, len);
        }
    }
}

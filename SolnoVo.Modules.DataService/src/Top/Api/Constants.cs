namespace SolnoVo.Modules.DataService.Top.Api
{
    using System.Text;

    /// <summary>
    /// 常量.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// 时间格式化串
        /// </summary>
        public const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// MD5 签名方式
        /// </summary>
        public const string SIGN_METHOD_MD5 = "md5";
        /// <summary>
        /// 接受压缩编码
        /// </summary>
        public const string ACCEPT_ENCODING = "Accept-Encoding";
        /// <summary>
        /// 内容压缩编码
        /// </summary>
        public const string CONTENT_ENCODING = "Content-Encoding";
        /// <summary>
        /// 消息体Gzip压缩编码
        /// </summary>
        public const string CONTENT_ENCODING_GZIP = "gzip";
        /// <summary>
        /// 错误响应
        /// </summary>
        public const string ERROR_RESPONSE = "error_response";
        /// <summary>
        /// 错误代码
        /// </summary>
        public const string ERROR_CODE = "code";
        /// <summary>
        /// 错误信息
        /// </summary>
        public const string ERROR_MSG = "msg";

    }
}

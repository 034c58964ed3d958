/*
 * Turns an exception from a network call into a message for the user. Timeouts and connection
 * failures map to resource texts, and anything else falls back to the exception's own message.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace SolnoVo.Infrastructure.Helper
{
    public static class ExceptionToMessageConverter
    {
        /// <summary>
        /// 异常转换为给用户看的提示文字
        /// </summary>
        public static string NetExceptionToMessageConverter(Exception ex)
        {
            if (ex == null)
                return string.Empty;
            // An AggregateException is unwrapped to its inner exception, which is checked again.
            if (ex is AggregateException && ex.InnerException != null)
                return NetExceptionToMessageConverter(ex.InnerException);
            if (ex is TimeoutException || (ex is WebException && ((WebException)ex).Status == WebExceptionStatus.Timeout))
                return ResourceHelper.ToResourceString("网络请求超时");
            if (ex is WebException || ex is SocketException)
                return ResourceHelper.ToResourceString("网络连接异常");
            return ex.Message;
        }
    }
}

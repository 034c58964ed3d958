/*
 * Exception that records the API name, result code and request ID of a failed call, plus an
 * IsServiceError flag.
 */
namespace SolnoVo.Contract.CustomException
{
    using System;
    public class ApiException : Exception
    {
        public ApiException() { }
        public ApiException(string apiName, string resultCode, string requestId, string message) : base(message)
        {
            this.ResultCode = resultCode;
            this.ApiName = apiName;
            this.RequestId = requestId;
            // The flag is always cleared here and stays false unless set afterwards.
            this.IsServiceError = false;
        }
        /// <summary>
        /// 是否服务错误
        /// </summary>
        public bool IsServiceError { get; set; }

        public string ApiName { get; set; }
        /// <summary>
        /// 异常编码 
        /// </summary>
        public string ResultCode { get; set; }
        /// <summary>
        /// 请求ID
        /// </summary>
        public string RequestId { get; set; }
    }
}

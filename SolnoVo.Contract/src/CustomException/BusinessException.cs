/*
 * Exception carrying a string result code next to its message, and both must be given because
 * there is no parameterless constructor.
 */
namespace SolnoVo.Contract.CustomException
{
    using System;
    /// <summary>
    /// 业务异常
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string resultCode, string message) : base(message)
        {
            this.ResultCode = resultCode;
        }
        /// <summary>
        /// 异常编码
        /// </summary>
        public string ResultCode { get; set; }
    }
}

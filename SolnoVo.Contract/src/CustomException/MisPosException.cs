/*
 * Exception with an integer result code, unlike the string codes above. The parameterless
 * constructor leaves ResultCode at zero.
 */
namespace SolnoVo.Contract.CustomException
{
    using System;
    /// <summary>
    /// Pos异常
    /// </summary>
    public class MisPosException : Exception
    {
        public MisPosException() { }

        public MisPosException(int resultCode, string message) : base(message)
        {
            this.ResultCode = resultCode;
        }
        /// <summary>
        /// 异常编码
        /// </summary>
        public int ResultCode { get; set; }
    }
}

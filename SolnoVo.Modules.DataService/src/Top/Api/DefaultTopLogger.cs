/*
 * An ITopLogger that discards every message: all nine logging methods have empty bodies. Its three
 * enabled flags have private setters that nothing in the class assigns, so they keep the bool
 * default of false. Callers that check a flag first, such as TimeGetRequest.WriteLog, therefore
 * skip logging altogether.
 */
namespace SolnoVo.Modules.DataService.Top.Api
{
    using System;

    /// <summary>
    /// 日志记录
    /// </summary>
    internal class DefaultTopLogger : ITopLogger
    {
        /// <summary>
        /// The three flags stay false for the object's lifetime because only this class could set
        /// them and it never does.
        /// </summary>
        public bool IsErrorEnabled
        {
            get;
            private set;
        }

        public bool IsInfoEnabled
        {
            get;
            private set;
        }

        public bool IsWarnEnabled
        {
            get;
            private set;
        }

        /// <summary>
        /// 发起一个错误消息
        /// </summary>
        /// <param name="message">错误消息</param>
        public void Error(object message)
        {
        }

        public void Error(object message, Exception exception)
        {
        }

        public void ErrorFormat(string format, params object[] args)
        {
        }

        public void Info(object message)
        {
        }

        public void Info(object message, Exception exception)
        {
        }

        public void InfoFormat(string format, params object[] args)
        {
        }

        public void Warn(object message)
        {
        }

        public void Warn(object message, Exception exception)
        {
        }

        public void WarnFormat(string format, params object[] args)
        {
        }
    }
}

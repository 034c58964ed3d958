/*
 * Declares the logging contract for API errors, timings and request and response text, system
 * errors and info, user operations, tracking points, and two kinds of transaction record.
 */
using System;

namespace SolnoVo.Contract.Interface.LogService
{
    public interface ILogService
    {
        /// <summary>
        /// requestId and runtime are also taken by WriteApiRunTimeLog, so an error entry and a
        /// timing entry for one request share the same key.
        /// </summary>
        void WriteApiErrorLog(string requestId,
            long runtime,
            string apiName,
            string apiCode,
            string apiMessage);

        void WriteSystemErrorLog(Exception ex);

        void WriteApiErrorInfoLog(string apiName, string requestString, string responseString);

        void WriteBuriedPointLog(string module, string method, string detail);

        void WriteSystemInfoLog(string module, string className, string message);

        /// <summary>
        /// Has the same parameter list as WriteLakalaTranLog; the transaction id, trace, amount and
        /// out id tie each record to its order.
        /// </summary>
        void WriteUmsTranLog(
            string bussiness,
            string tranId,
            string trace,
            decimal tranAmt,
            string message,
            string outId);

        void WriteApiRunTimeLog(string requestId, long runtime, string apiName, string apiCode, string apiMessage);

        void WriteApiInfoLog(string requestId, string apiName, string requestString, string responseString);

        void WriteUserOperationLog(string function, string operation);

        void WriteLakalaTranLog(
            string bussiness,
            string tranId,
            string trace,
            decimal tranAmt,
            string message,
            string outId);
    }
}

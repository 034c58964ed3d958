/*
 * Sends a request object to the API gateway and returns the typed data from its reply. Every
 * SendRequest overload goes through Send, which builds the signed form and posts it with retries.
 * Send also logs the exchange and returns the JSON body under the reply's top-level property. It
 * throws ApiException on transport failures and on error_response replies. Each caller then reads
 * that body into its envelope type, and Check turns a failed result code into a logged
 * ApiException. The shared Settings and Serializer apply the same JSON rules to outgoing requests
 * and incoming replies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Modules.DataService.CustomJsonConverter;
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Response;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.DataService.Helper
{
    /// <summary>
    /// 网关请求：POST 表单（UTF-8）到 ApiParameter.ServiceAddress，带 method/app_key/session/timestamp/format/v/sign_method/sign，
    /// 请求对象的 JSON 属性作其余参数。应答为 {"&lt;method&gt;_response": 信封} 或 {"error_response": ErrorResponse}。
    /// 信封：普通调用读 ResponseBase（resultCode "0000"），isDataText 调用读 data（result_code "0"，data 为 JSON 文本），
    /// 分页调用读 PaginationResponseBase。
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// Null request properties are left out, date-like strings stay as plain text, and
        /// UtcMillisecondJsonConverter is applied to members it handles.
        /// </summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters = { new UtcMillisecondJsonConverter() }
        };

        private static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        /// <summary>
        /// The shorter overloads fill in a 30-second timeout, one attempt and the ResponseBase
        /// envelope.
        /// </summary>
        public static T SendRequest<T>(RequestBase request)
        {
            return SendRequest<T>(request, 30);
        }

        public static T SendRequest<T>(RequestBase request, int timeout)
        {
            return SendRequest<T>(request, timeout, 1);
        }

        public static T SendRequest<T>(RequestBase request, int timeout, int retryCount)
        {
            return SendRequest<T>(request, timeout, retryCount, false);
        }

        /// <param name="timeout">秒</param>
        /// <param name="retryCount">连接失败或超时时最多尝试的次数</param>
        /// <param name="isDataText">应答信封为 data（data 为 JSON 文本）</param>
        public static T SendRequest<T>(RequestBase request, int timeout, int retryCount, bool isDataText)
        {
            long runtime;
            var body = Send(request, timeout, retryCount, out runtime);
            if (isDataText)
            {
                // On this path success means result_code "0"; no Success flag is checked.
                var envelope = body.ToObject<data<T>>(Serializer);
                Check(request, body, runtime, envelope.result_code == "0", envelope.result_code, envelope.result_msg);
                return envelope.Data;
            }
            var response = body.ToObject<ResponseBase<T>>(Serializer);
            // Both the Success flag and code "0000" must hold, or Check logs and throws.
            Check(request, body, runtime, response.Success && response.ResultCode == "0000", response.ResultCode, response.ResultMsg);
            return response.Data;
        }

        public static T SendRequest<T>(RequestBase request, out PageInfo pageInfo)
        {
            long runtime;
            // Paged calls always use a 30-second timeout and one attempt, and pass the page info
            // out alongside the list.
            var body = Send(request, 30, 1, out runtime);
            var response = body.ToObject<PaginationResponseBase<T>>(Serializer);
            Check(request, body, runtime, response.Success && response.ResultCode == "0000", response.ResultCode, response.ResultMsg);
            pageInfo = response.PageInfo;
            return response.DataList;
        }

        public static byte[] DownloalImage(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }

        private static void Check(RequestBase request, JObject body, long runtime, bool success, string code, string message)
        {
            if (!success)
            {
                // request_id lets the log entry and the exception be matched to the server's
                // record; it is null when the body lacks it.
                var requestId = (string)body["request_id"];
                Container.GetExportedValue<ILogService>().WriteApiErrorLog(requestId, runtime, request.Api, code, message);
                // The code gets an ApiResultCode_ prefix, so a result code of "1001" becomes
                // "ApiResultCode_1001".
                throw new ApiException(request.Api, "ApiResultCode_" + code, requestId, message);
            }
        }

        private static JObject Send(RequestBase request, int timeout, int retryCount, out long runtime)
        {
            // Common parameters go in first. A request property with the same JSON name overwrites
            // them, and the gateway fields set below overwrite both.
            var parameters = new Dictionary<string, string>
            {
                { "token", ApiParameter.Token }, { "appKey", ApiParameter.AppKey }, { "channelCode", ApiParameter.ChannelCode },
                { "appCode", ApiParameter.AppCode }, { "apiVersion", ApiParameter.ApiVersion },
                { "cinemaLinkId", ApiParameter.CinemaLinkId }, { "projectId", ApiParameter.ProjectId }
            };
            foreach (var property in JObject.FromObject(request, Serializer).Properties())
            {
                // Strings are taken as they are. Other values become compact JSON text, so a page
                // number 1 becomes "1" and true becomes "true".
                parameters[property.Name] = property.Value.Type == JTokenType.String ? (string)property.Value : property.Value.ToString(Formatting.None);
            }
            parameters["method"] = request.Api;
            parameters["app_key"] = ApiParameter.TopAppKey;
            parameters["session"] = ApiParameter.TopSessionKey;
            parameters["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters["format"] = "json";
            parameters["v"] = "2.0";
            parameters["sign_method"] = "md5";
            // Null values are dropped before signing, so they appear neither in the signature nor
            // in the form.
            parameters = parameters.Where(x => x.Value != null).ToDictionary(x => x.Key, x => x.Value);
            var sign = new StringBuilder(ApiParameter.TopAppSecret);
            // The signature is the MD5 of secret, then each key and value in ordinal key order,
            // then secret. With secret S and fields a=1 and b=2, the signed text is "Sa1b2S".
            foreach (var parameter in parameters.OrderBy(x => x.Key, StringComparer.Ordinal))
            {
                sign.Append(parameter.Key).Append(parameter.Value);
            }
            parameters["sign"] = CryptographyHelper.MD5(sign.Append(ApiParameter.TopAppSecret).ToString());
            // Values are percent-escaped but keys are not; the same bytes are later written to the
            // info log.
            var form = Encoding.UTF8.GetBytes(string.Join("&", parameters.Select(x => x.Key + "=" + Uri.EscapeDataString(x.Value))));

            var log = Container.GetExportedValue<ILogService>();
            // Attempts count from 1. With retryCount 1 the first WebException is final; with 3, up
            // to three posts are made. Zero or less behaves like 1.
            for (int i = 1; ; i++)
            {
                // The stopwatch restarts on each attempt, so logged times cover only the last try.
                var watch = Stopwatch.StartNew();
                string text;
                try
                {
                    var web = (HttpWebRequest)WebRequest.Create(ApiParameter.ServiceAddress);
                    web.Method = "POST";
                    web.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                    // timeout is in seconds and both timeouts take milliseconds, so 30 becomes
                    // 30000.
                    web.Timeout = web.ReadWriteTimeout = timeout * 1000;
                    using (var stream = web.GetRequestStream())
                    {
                        stream.Write(form, 0, form.Length);
                    }
                    using (var response = web.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        text = reader.ReadToEnd();
                    }
                }
                catch (WebException e)
                {
                    // Only WebException is retried. Other exceptions, and JSON parse errors below,
                    // propagate at once.
                    if (i < retryCount)
                        continue;
                    log.WriteApiErrorLog(null, watch.ElapsedMilliseconds, request.Api, e.Status.ToString(), e.Message);
                    // IsServiceError is set on this transport-failure path only, not on errors the
                    // server returned.
                    throw new ApiException(request.Api, "ApiResultCode_" + e.Status, null, e.Message) { IsServiceError = true };
                }
                // Only the first top-level property is read, named either after the method or
                // error_response. First throws on an empty reply object, and its value must be an
                // object.
                var reply = JsonConvert.DeserializeObject<JObject>(text, Settings).Properties().First();
                var body = (JObject)reply.Value;
                var requestId = (string)body["request_id"];
                log.WriteApiRunTimeLog(requestId, watch.ElapsedMilliseconds, request.Api, reply.Name, null);
                log.WriteApiInfoLog(requestId, request.Api, Encoding.UTF8.GetString(form), text);
                // A gateway error is logged and thrown at once, using the sub message when
                // present, else the message.
                if (reply.Name == "error_response")
                {
                    var error = body.ToObject<ErrorResponse>();
                    log.WriteApiErrorLog(requestId, watch.ElapsedMilliseconds, request.Api, error.Code, error.SubMsg ?? error.Msg);
                    throw new ApiException(request.Api, "ApiResultCode_" + error.Code, requestId, error.SubMsg ?? error.Msg);
                }
                // runtime is assigned only here, because every other path out of the loop throws.
                runtime = watch.ElapsedMilliseconds;
                return body;
            }
        }
    }
}

/*
 * Drives a cashier terminal through a native library. The constructor loads that library from a
 * folder under the application base directory and binds two of its exported functions as
 * delegates. Each operation builds a request object, and ToRequest turns it into a 106-character
 * fixed-layout message. Execute or ExecuteEx hands that message and a 191-byte response buffer to
 * the native function, then parses the buffer into a response object. The pay, query, refund and
 * revoke methods turn responses and native error codes into result models, catch exceptions raised
 * inside their try blocks, and write a closing transaction log entry. Terminal transport settings
 * are kept in an ini file in the same driver folder.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Models.Pos;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.PosService.LakalaPay.Requests;
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay
{
    public class LakalaPayPos : IPos
    {
        #region Declares
        /// <summary>
        /// Bound to the "LKLBankCashier" export by LoadBankAllDll and invoked by Execute; it stays
        /// null until a load succeeds.
        /// </summary>
        private BankallDelegate _bankall;
        /// <summary>
        /// Bound to the "LKLBankCashierEx" export, which takes an extra byte buffer; invoked by
        /// ExecuteEx.
        /// </summary>
        private BankallDelegateEx _bankallEx;
        /// <summary>
        /// Folder holding both the native library and the ini file. It is set once in the
        /// constructor and read by SetConfiguration and GetConfiguration.
        /// </summary>
        private string _driverPath = string.Empty;
        #endregion
        #region Constractors
        public LakalaPayPos()
        {
            _driverPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"AppModules\LakalaMisPos");
            LoadBankAllDll(_driverPath);
        }
        #endregion
        #region Public/Internal methods
        /// <summary>
        /// 加载bankall.dll
        /// </summary>
        /// <param name="driverFolder"></param>
        /// <returns></returns>
        public bool LoadBankAllDll(string driverFolder)
        {
            // A missing folder returns false and leaves both delegates unchanged.
            if (!Directory.Exists(driverFolder))
                return false;

            var hModule = NativeMethod.LoadLibrary(Path.Combine(driverFolder, "LakalaCashierPos.dll"));

            // A zero handle means the library could not be loaded.
            if (hModule == 0) return false;

            // Each export is resolved by name, and its pointer is wrapped in a delegate whose
            // signature is declared in the private region below.
            var intPtr = NativeMethod.GetProcAddress(hModule, "LKLBankCashier");
            this._bankall = Marshal.GetDelegateForFunctionPointer(intPtr, typeof(BankallDelegate)) as BankallDelegate;

            var intPtr_Ex = NativeMethod.GetProcAddress(hModule, "LKLBankCashierEx");
            this._bankallEx = Marshal.GetDelegateForFunctionPointer(intPtr_Ex, typeof(BankallDelegateEx)) as BankallDelegateEx;

            return true;

        }
        /// <summary>
        /// 执行拉卡拉支付请求
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public TResponse Execute<TResponse>(LakalaPayRequestBase<TResponse> request) where TResponse : LakalaPayResponse, new()
        {
            // The request is always 106 characters, laid out by LakalaPayRequestBase.ToRequest.
            var reqByte = request.ToRequest();

            // The native function fills this 191-byte buffer, and FillResponseData on the typed
            // response parses it.
            var responseByte = new byte[191];

            // Zero means the call completed. Callers translate non-zero codes into text with
            // MessageConverter.
            var code = _bankall(reqByte, responseByte);

            // The exception carries the code for the callers' catch blocks, plus the request text
            // for the error log.
            if (code != 0)
                throw new MisPosException(code, string.Format("调用支付失败;状态码:{0},请求:{1}", code, new string(reqByte)));

            var response = new TResponse();
            response.FillResponseData(responseByte);
            return response;
        }
        /// <summary>
        /// 执行拉卡拉支付请求 - Exteral
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="request"></param>
        /// <param name="external">机具JSON数据</param>
        /// <returns></returns>
        public TResponse ExecuteEx<TResponse>(LakalaPayRequestBase<TResponse> request, string external) where TResponse : LakalaPayResponse, new()
        {
            var reqByte = request.ToRequest();

            var responseByte = new byte[191];

            // The external JSON goes across as ASCII bytes; Revoke uses it to pass an order
            // number.
            var code = _bankallEx(reqByte, responseByte, Encoding.ASCII.GetBytes(external));

            if (code != 0)
                throw new MisPosException(code, string.Format("调用支付失败;状态码:{0},请求:{1}", code, new string(reqByte)));

            var response = new TResponse();
            response.FillResponseData(responseByte);
            return response;
        }
        /// <summary>
        /// 银行卡消费
        /// </summary>
        /// <param name="outId"></param>
        /// <param name="payAmount"></param>
        /// <returns></returns>
        public PosPayResultModel BankCardPay(string outId, decimal payAmount)
        {
            // Default failure result carrying the caller's order id. It is returned as is when no
            // response gets converted.
            var payResult = new PosPayResultModel() { IsSuccess = false, Message = "交易失败".ToResourceString(), OrderId = outId };
            try
            {
                //消费
                var request = new LakalaPayBankCardConsumeRequest() { Amount = payAmount, OutId = outId };

                var response = this.Execute(request);

                // A failed consume whose Status is not "01" is followed up with queries. A failure
                // with Status "01" goes to the else branch and is converted unchanged.
                if (!response.IsSuccess && response.Status != "01")
                {
                    var tryCount = 3;
                    // Because tryCount starts at 3 and the post-decrement is tested, the body runs
                    // for 3, 2 and 1. That gives at most three queries, each after a one-second
                    // wait.
                    while (tryCount-- > 0)
                    {
                        System.Threading.Thread.Sleep(1000);

                        var queryRequest = new LakalaPayBankCardQueryRequest() { OutId = outId };

                        // An exception here leaves the loop for the catch blocks, so any remaining
                        // tries are skipped.
                        var queryResponse = this.Execute(queryRequest);

                        //格式化交易信息
                        var queryPayInfo = FormatPayInfo(queryResponse);

                        //追加重试日志，记录响应结果，根据状态判断交易是否完成
                        Container.GetExportedValue<ILogService>().WriteLakalaTranLog("重试查询交易结果", queryPayInfo, queryResponse.Trace, payAmount, queryResponse.ToString(), outId);

                        // Only a successful query replaces payResult. Failed queries leave the
                        // default failure result in place.
                        if (queryResponse.IsSuccess)//成功
                        {
                            payResult = ResponseConverter(queryResponse);

                            //追加重试日志，记录响应结果，根据状态判断交易是否完成
                            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("重试查询交易结果", payResult.UUID, payResult.Trace, payAmount, payResult.Message, outId);

                            break;
                        }
                    }

                    // The fallback text applies only when the failure message is blank.
                    if (!payResult.IsSuccess && string.IsNullOrWhiteSpace(payResult.Message))
                    {
                        payResult.Message = "银联交易失败"; //默认错误消息
                    }
                }
                else
                {
                    payResult = ResponseConverter(response);
                }
            }
            catch (MisPosException misPosEx)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(misPosEx);
                // The native code becomes the status, and MessageConverter supplies the text; for
                // example -3 maps to "连接设备失败".
                payResult.Status = misPosEx.ResultCode.ToString();
                payResult.Message = MessageConverter(misPosEx.ResultCode.ToString());
            }
            catch (Exception e)
            {

                // For any other exception, payResult keeps whatever it held when the exception was
                // raised.
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(e);
            }

            // One closing entry is written for every outcome. It uses the UUID and Trace of the
            // converted response, or the unset defaults when nothing was converted.
            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("交易", payResult.UUID, payResult.Trace, payAmount, payResult.Message, outId);

            return payResult;
        }
        /// <summary>
        /// 扫二维码
        /// </summary>
        /// <param name="outId"></param>
        /// <param name="payAmount"></param>
        /// <returns></returns>
        public PosPayResultModel QrCodePay(string outId, decimal payAmount)
        {
            var payResult = new PosPayResultModel() { IsSuccess = false, Message = "交易失败".ToResourceString(), OrderId = outId };
            try
            {
                //消费
                var request = new LakalaPayEPayConsumeRequest() { Amount = payAmount, OutId = outId };

                // Same polling scheme as BankCardPay, but the consume uses scan code 40 and the
                // follow-up queries use code 49.
                var response = this.Execute(request);

                if (!response.IsSuccess && response.Status != "01")
                {
                    var tryCount = 3;
                    while (tryCount-- > 0)
                    {
                        System.Threading.Thread.Sleep(1000);

                        var queryRequest = new LakalaPayEpayQueryRequest() { OutId = outId };

                        var queryResponse = this.Execute(queryRequest);

                        //格式化交易信息
                        var queryPayInfo = FormatPayInfo(queryResponse);

                        //追加重试日志，记录响应结果，根据状态判断交易是否完成
                        Container.GetExportedValue<ILogService>().WriteLakalaTranLog("重试查询交易结果", queryPayInfo, queryResponse.Trace, payAmount, queryResponse.ToString(), outId);

                        if (queryResponse.IsSuccess)//成功
                        {
                            // Unlike BankCardPay, a successful retry writes no extra log entry
                            // here; only the closing entry records it.
                            payResult = ResponseConverter(queryResponse);

                            break;
                        }
                    }

                    if (!payResult.IsSuccess && string.IsNullOrWhiteSpace(payResult.Message))
                    {
                        payResult.Message = "拉卡拉交易失败".ToResourceString(); //默认错误消息
                    }
                }
                else
                {
                    payResult = ResponseConverter(response);
                }
            }
            catch (MisPosException misPosEx)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(misPosEx);
                payResult.Status = misPosEx.ResultCode.ToString();
                payResult.Message = MessageConverter(misPosEx.ResultCode.ToString());
            }
            catch (Exception e)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(e);
            }

            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("交易", payResult.UUID, payResult.Trace, payAmount, payResult.Message, outId);

            return payResult;
        }
        /// <summary>
        /// 查询支付状态
        /// </summary>
        /// <param name="outId">商家订单号</param>
        /// <returns></returns>
        public PosPayResultModel QueryPayStatus(string outId)
        {
            var result = new PosPayResultModel() { IsSuccess = false, Message = "交易失败".ToResourceString(), OrderId = outId };
            try
            {
                // The query carries no order number; the terminal returns its own last scanned
                // order, which is accepted only when its order number matches outId.
                var request = new LakalaPayScanOrderQueryRequest();

                // No OutId is set, so the out-id field of the message is all spaces.
                var response = this.Execute(request);

                //格式化交易信息
                var queryPayInfo = FormatPayInfo(response);

                // Written with amount 0 and an empty out id, because the caller's order is not yet
                // confirmed.
                Container.GetExportedValue<ILogService>().WriteLakalaTranLog("扫码补单结果", queryPayInfo, response.Trace, 0, response.ToString(), "");

                // TrimEnd strips trailing spaces from the terminal's order number before
                // comparing. A success for a different order leaves the default failure result.
                if (response.IsSuccess && response.OrderId.TrimEnd() == outId)//成功
                {
                    result = ResponseConverter(response);
                    // OrderId is set to the caller's outId, which the terminal's order number was
                    // checked to match.
                    result.OrderId = outId;
                }
            }
            catch (MisPosException misPosEx)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(misPosEx);
                // Results built after an exception carry no OrderId.
                result = new PosPayResultModel() { IsSuccess = false, Message = MessageConverter(misPosEx.ResultCode.ToString()), Status = misPosEx.ResultCode.ToString() };
            }
            catch (Exception exception)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                result = new PosPayResultModel() { IsSuccess = false, Message = "交易失败".ToResourceString() };
            }

            //记录日志一次交易只记录一条
            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("交易", result.UUID, result.Trace, 0, result.Message, "");

            return result;
        }
        /// <summary>
        /// 执行退款
        /// </summary>
        /// <returns></returns>
        public PosRefundResultModel Refund(string outId, string uuid, decimal refundAmount, string appType = "")
        {
            //赋默认值
            var result = new PosRefundResultModel() { IsSuccess = false, Message = "退款失败".ToResourceString() };
            // The uuid is the string FormatPayInfo builds,
            // "yyyyMMddHHmmss-Reference-PartnerID-...". Part 0 is therefore the business time and
            // part 1 is the reference.
            var uuidParts = uuid.Split('-');
            // This parse runs before the try block, so a uuid whose first part is not in that
            // format throws out of Refund.
            var originalDate = DateTime.ParseExact(uuidParts[0], "yyyyMMddHHmmss", CultureInfo.CurrentCulture.DateTimeFormat);
            try
            {
                //执行退款
                var request = new LakalaSalesReturnRequest() { AppType = appType, OiginalDate = originalDate, OiginalReference = uuidParts[1], ReturnAmount = refundAmount, OutId = outId };

                var response = this.Execute(request);

                // The message comes from the response's own Message rather than from
                // ResponseConverter.
                result = new PosRefundResultModel() { IsSuccess = response.IsSuccess, Message = response.Message };
            }
            catch (MisPosException mispos)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(mispos);
                result = new PosRefundResultModel() { IsSuccess = false, Message = MessageConverter(mispos.ResultCode.ToString()) };
            }
            catch (Exception e)
            {
                // Other exceptions leave the default refund failure result.
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(e);
            }

            // Logged under the uuid that was passed in, with an empty trace.
            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("退款", uuid, "", refundAmount, result.Message, "");

            return result;
        }

        /// <summary>
        /// 执行撤销
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="appType"></param>
        /// <returns></returns>
        public PosRefundResultModel Revoke(string trace, string appType = "")
        {
            // This check sits outside the try block, so an empty appType reaches the caller as an
            // exception.
            if (appType == "") { throw new Exception("应用类型错误"); }

            PosRefundResultModel result;
            try
            {
                LakalaPayRepealRequest request = null;

                //撤单
                LakalaPayResponse response = null;

                // An 8-character trace is sent in the trace field, zero-padded to 12 (for example
                // "12345678" becomes "000012345678"). Any other length is treated as an order
                // number and passed in the external JSON, with the trace field left as spaces.
                if (trace.Length == 8)
                {
                    request = new LakalaPayRepealRequest() { OiginalTrace = trace, AppType = appType };

                    response = this.Execute(request);
                }
                else
                {
                    request = new LakalaPayRepealRequest() { AppType = appType };

                    // The value is inserted into the JSON string exactly as given.
                    var external = "{\"order_no\":\"" + trace + "\"}";

                    response = this.ExecuteEx(request, external);
                }

                result = new PosRefundResultModel() { IsSuccess = response.IsSuccess, Message = response.Message };
            }
            catch (Exception exception)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                result = new PosRefundResultModel() { IsSuccess = false, Message = "撤单失败".ToResourceString() };
            }

            Container.GetExportedValue<ILogService>().WriteLakalaTranLog("撤单", "", trace, 0, result.Message, "");

            return result;
        }
        /// <summary>
        /// 设置数据传输方法
        /// </summary>
        /// <param name="driverPath"></param>
        /// <param name="comPort"></param>
        public void SetConfiguration(string driverPath, string comPort)
        {
            // Works on the folder chosen in the constructor and writes nothing if that folder is
            // missing.
            if (!Directory.Exists(_driverPath))
                return;

            var driverFile = Path.Combine(_driverPath, "LklPos+Cashier.ini");

            // Selects bluetooth as the only transport: serial and lan are disabled, and bluetooth
            // is enabled on the given port.
            IniHelper.WriteValue("serial", "state", "disable", driverFile);
            IniHelper.WriteValue("lan", "state", "disable", driverFile);
            IniHelper.WriteValue("bluetooth", "state", "enable", driverFile);
            IniHelper.WriteValue("bluetooth", "port", comPort, driverFile);
        }
        /// <summary>
        /// 获取数据传输配置
        /// </summary>
        /// <returns></returns>
        public string GetConfiguration()
        {
            if (!Directory.Exists(_driverPath))
                return "";

            var driverFile = Path.Combine(_driverPath, "LklPos+Cashier.ini");

            // A missing ini file is first created with bluetooth on COM1, so the read below always
            // finds a port.
            if (!File.Exists(driverFile))
            {
                IniHelper.WriteValue("serial", "state", "disable", driverFile);
                IniHelper.WriteValue("lan", "state", "disable", driverFile);
                IniHelper.WriteValue("bluetooth", "state", "enable", driverFile);
                IniHelper.WriteValue("bluetooth", "port", "COM1", driverFile);
            }

            return IniHelper.ReadValue("bluetooth", "port", driverFile);
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Native signature: a request message and a response buffer in, an int status code out.
        /// </summary>
        private delegate int BankallDelegate(char[] request, byte[] response);

        /// <summary>
        /// Same as above with an additional external data buffer.
        /// </summary>
        private delegate int BankallDelegateEx(char[] request, byte[] response, byte[] external);
        /// <summary>
        /// 格式化交易信息
        /// </summary>
        /// <param name="response"></param>
        private string FormatPayInfo(LakalaPayResponse response)
        {
            //处理paymentType为空时会将PosId，BatchId后移
            var paymentType = response.PaymentType.Trim() == "" ? "NULL" : response.PaymentType.Trim();

            // Seven hyphen-separated fields followed by "-_" and the payment type, so an empty
            // type ends the string with "-_NULL". Refund relies on the first two fields.
            return $"{response.BusinessTime.ToString("yyyyMMddHHmmss")}-{response.Reference}-{response.PartnerID}-{response.PosId}-{response.BatchId}-{response.Trace}-{response.OrderId.TrimEnd()}-_{paymentType}";
        }
        /// <summary>
        /// 二维码类型代码转换
        /// </summary>
        /// <param name="paymentType">类型编码</param>
        /// <returns></returns>
        private string GetQrCodeType(string paymentType)
        {
            // Codes are trimmed before matching, so " 2" gives "alipay". Unknown codes come back
            // untrimmed.
            switch (paymentType.Trim())
            {
                case "0":
                    return "bankcard"; //银行卡
                case "1":
                    return "weixin"; //微信
                case "2":
                    return "alipay"; //支付宝
                case "3":
                    return "unionpay"; //银联扫码
                case "4":
                    return "baidu"; //百度钱包
                case "5":
                    return "jingdong"; //京东钱包
                case "6":
                    return "lakala";//拉卡拉收款宝
                case "7":
                    return "ccb";//中行一点通
                case "8":
                    return "unioncode";//银联云闪付
                default:
                    return paymentType;
            }
        }
        /// <summary>
        /// 转换请求结果
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private PosPayResultModel ResponseConverter(LakalaPayResponse response)
        {
            // Message is the response's ToString, and UUID is the FormatPayInfo string that Refund
            // later splits. OrderId is trimmed of trailing spaces.
            return new PosPayResultModel()
            {
                IsSuccess = response.IsSuccess,
                Message = response.ToString(),
                UUID = FormatPayInfo(response),
                BatchId = response.BatchId,
                Trace = response.Trace,
                Status = response.Status,
                PaymentType = GetQrCodeType(response.PaymentType),
                OrderId = response.OrderId.TrimEnd()
            };
        }
        /// <summary>
        /// 消息参数转换
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string MessageConverter(string code)
        {
            // Codes are the native return values turned into strings. Unlisted ones are appended
            // to the generic text, so "-99" gives "未知错误-99".
            switch (code)
            {
                case "-40":
                    return "request 为空";
                case "-41":
                    return "创建设备失败";
                case "-2":
                    return "打开设备失败";
                case "-3":
                    return "连接设备失败";
                case "-4":
                    return "新 建 protocolserver 失败";
                case "-5":
                    return "打包握手数据失败";
                case "-6":
                    return "写握手数据失败";
                case "-7":
                    return "读握手数据失败";
                case "-8":
                    return "验证握手数据失败";
                case "-9":
                    return "打包交易数据失败";
                case "-10":
                    return "写交易数据失败";
                case "-11":
                    return "读交易响应数据失败";
                case "-12":
                    return "解包响应数据失败";
                case "0":
                    return "成功";
                default:
                    return "未知错误" + code;
            }
        }
        #endregion
    }
}

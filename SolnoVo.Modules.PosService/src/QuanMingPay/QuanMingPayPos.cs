/*
 * Drives a payment terminal through the native bankall export of posinf.dll and exposes it as an
 * IPos with payment, revoke, refund and configuration calls. The constructor loads the library and
 * binds the export to a delegate. Every transaction then goes through Execute, which stamps a
 * sequence number into the request, calls the native function with a fixed-size buffer and parses
 * the reply into a typed response. QrCodePay, BankCardPay and Refund fall back to polling a query
 * request by OutId when the first response fails, so the outId passed in must identify the
 * transaction for that lookup. The pay, revoke and refund methods turn exceptions from Execute
 * into logged failure models and write a transaction log entry before returning.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.PosService.Helpers;
using SolnoVo.Modules.PosService.QuanMingPay.Requests;
using SolnoVo.Modules.PosService.QuanMingPay.Responses;

namespace SolnoVo.Modules.PosService.QuanMingPay
{
    public class QuanMingPayPos : IPos
    {
        /// <summary>
        /// Shared by all instances and incremented with Interlocked, so concurrent Execute calls
        /// get distinct LRC values; the first request sends 1.
        /// </summary>
        private static int GlobalLRC = 0;
        /// <summary>
        /// Bound by LoadBankAllDll and left null if loading never succeeds, in which case Execute
        /// throws and the callers' catch blocks return a failure result.
        /// </summary>
        private BankallDelegate _bankall;
        private string _driverPath=string.Empty;
        public QuanMingPayPos(string driverPath)
        {
            _driverPath = driverPath;
            // The load result is ignored here, so a bad path only shows up as failed transactions
            // until SetConfiguration supplies a working folder.
            LoadBankAllDll(_driverPath);
        }

        /// <summary>
        /// Signature of the native export: the request is marshalled one byte per char and the
        /// reply is written into the caller's byte buffer. Execute treats any nonzero return as a
        /// failed call.
        /// </summary>
        delegate int BankallDelegate(
            [In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeConst = 256)] char[] request,
            [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeConst = 256)] byte[] response
        );



        /// <summary>
        /// Returns false and leaves _bankall unchanged when the folder is missing or LoadLibrary
        /// returns 0; otherwise binds the bankall export and returns true.
        /// </summary>
        public bool LoadBankAllDll(string driverFolder)
        {
            if (!Directory.Exists(driverFolder))
            {
                return false;
            }
            var hModule = NativeMethod.LoadLibrary(System.IO.Path.Combine(driverFolder, "posinf.dll"));
            if (hModule == 0) return false;
            var pDll = NativeMethod.GetProcAddress(hModule, "bankall");
            this._bankall = (BankallDelegate)Marshal.GetDelegateForFunctionPointer(
                   pDll, typeof(BankallDelegate));
            return true;
        }

        /// <summary>
        /// Runs one request through the native driver. An LRC already set on the request is kept;
        /// otherwise the next global counter value is assigned before ToRequest serialises it. A
        /// nonzero native return code throws with the raw request text. A successful response must
        /// echo the same LRC when the request asks for verification, or an exception is thrown.
        /// Failed responses are returned without that check.
        /// </summary>
        public TResponse Execute<TResponse>(QuanMingPayRequestBase<TResponse> request) where TResponse : QuanMingPayResponse, new()
        {
            if (string.IsNullOrEmpty(request.LRC)) request.LRC = Interlocked.Increment(ref GlobalLRC).ToString();
            char[] pRequest = request.ToRequest();
            // The buffer size comes from the response type because the driver writes its reply
            // into this array.
            byte[] pResponse = new byte[QuanMingPayResponse.RESPONSE_DATA_LENGTH];
            var executeResult = this._bankall(pRequest, pResponse);
            if (executeResult != 0) throw new Exception(string.Format("调用支付失败;状态码:{0},请求:{1}", executeResult,new string(pRequest)));
            var response = new TResponse();
            response.FillResponseData(pResponse);
            if (response.IsSuccess)
            {
                if (request.VerifyLRC && request.LRC != response.LRC) throw new Exception(string.Format("lrc校验失败,request:{0},response:{1}", new string(pRequest), response.OriginalResponse));
            }
            return response;

        }

        /// <summary>
        /// Runs a QR-code consumption. A direct success or the user-cancel reply is mapped straight
        /// into the result with a UUID of business time, reference, partner ID and terminal ID
        /// joined by '-'. Refund later splits that UUID to recover the original date and reference.
        /// </summary>
        public PosPayResultModel QrCodePay(string outId, decimal payAmount)
        {
            var res = new PosPayResultModel() {IsSuccess = false, Message = ("交易失败".ToResourceString())};
            try
            {
                QuanMingPayEPayConsumeRequest request = new QuanMingPayEPayConsumeRequest {Amount = payAmount, OutId = outId};
                var response = Execute(request);
            
                // Any other failure triggers status queries by outId, and a query that reports
                // success replaces the failed result.
                if (!response.IsSuccess && response.Message!="用户取消")
                {
                    int tryCount = 3;
                    // With tryCount at 3, the post-decrement test passes for 3, 2 and 1. That
                    // gives at most three queries, each after a one-second pause.
                    while (tryCount-->0)
                    {
                        Thread.Sleep(1000);
                        var queryRequest=new QuanMingPayQueryRequest
                        {
                            OutId = outId
                        };
                        var queryResponse = this.Execute(queryRequest);
                        var uuid = string.Format(
                            "{0}-{1}-{2}-{3}",
                            queryResponse.BusinessTime.ToString("yyyyMMddHHmmss"),
                            queryResponse.Reference,
                            queryResponse.PartnerID,
                            queryResponse.PosId
                            );
                        // Every query attempt is logged, whether or not it succeeded.
                        Container.GetExportedValue<ILogService>().WriteUmsTranLog("重试查询交易结果", uuid, queryResponse.Trace, payAmount, queryResponse.ToString(), outId);
                        if (queryResponse.IsSuccess)
                        {
                            // Unlike the direct-response branch, this result does not set Status.
                            res=new PosPayResultModel()
                            {
                                IsSuccess = queryResponse.IsSuccess,
                                Message = queryResponse.ToString(),
                                UUID = uuid,
                                Trace = queryResponse.Trace
                            };
                            break;
                        }
                    }
                    // Here res.Message starts as the localized failure text, so the fallback
                    // applies only if that text is blank.
                    if (!res.IsSuccess && string.IsNullOrWhiteSpace(res.Message))
                    {
                        res.Message = "银联交易失败";
                    }

                }
                else
                {
                    // Reached on success or on the user-cancel reply. IsSuccess is copied from the
                    // response, so a cancel yields a failed result that carries the response text
                    // and Status.
                    res = new PosPayResultModel()
                    {
                        IsSuccess = response.IsSuccess,
                        Message = response.ToString(),
                        UUID =
                            string.Format(
                                "{0}-{1}-{2}-{3}",
                                response.BusinessTime.ToString("yyyyMMddHHmmss"),
                                response.Reference,
                                response.PartnerID,
                                response.PosId
                                ),
                        Trace = response.Trace,
                        Status = response.Status
                    };



                }
            }
            catch (Exception ex)
            {
                // Native errors, LRC mismatches and query exceptions all end here and replace the
                // result with the localized failure model.
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                res = new PosPayResultModel() {IsSuccess = false, Message = ("交易失败".ToResourceString())};
            }


            Container.GetExportedValue<ILogService>().WriteUmsTranLog("交易", res.UUID, res.Trace, payAmount, res.Message, outId);
            return res;
        }


        /// <summary>
        /// Follows the same flow as QrCodePay using the bank-card consumption request. Because the
        /// initial result has no message, a failure that no query rescues gets the fixed fallback
        /// text below. A successful query is logged twice.
        /// </summary>
        public PosPayResultModel BankCardPay(string outId, decimal payAmount)
        {
            var res = new PosPayResultModel();
            try
            {
                QuanMingPayBankCardConsumeRequest request = new QuanMingPayBankCardConsumeRequest { Amount = payAmount, OutId = outId };
                var response = Execute(request);
                if (!response.IsSuccess && response.Message!="用户取消")
                {
                    int tryCount = 3;
                    while (tryCount-->0)
                    {
                        Thread.Sleep(1000);
                        var queryRequest = new QuanMingPayQueryRequest
                        {
                            OutId = outId
                        };
                        var queryResponse = this.Execute(queryRequest);
                        var uuid = string.Format(
                            "{0}-{1}-{2}-{3}",
                            queryResponse.BusinessTime.ToString("yyyyMMddHHmmss"),
                            queryResponse.Reference,
                            queryResponse.PartnerID,
                            queryResponse.PosId
                            );
                        Container.GetExportedValue<ILogService>().WriteUmsTranLog("重试查询交易结果", uuid, queryResponse.Trace, payAmount, queryResponse.ToString(), outId);
                        if (queryResponse.IsSuccess)
                        {
                            res = new PosPayResultModel()
                            {
                                IsSuccess = queryResponse.IsSuccess,
                                Message = queryResponse.ToString(),
                                UUID = uuid,
                                Trace = queryResponse.Trace
                            };
                            Container.GetExportedValue<ILogService>().WriteUmsTranLog("重试查询交易结果", res.UUID, res.Trace, payAmount, res.Message, outId);
                            break;
                        }
                    }
                    if (!res.IsSuccess && string.IsNullOrWhiteSpace(res.Message))
                    {
                        res.Message = "银联交易失败";
                    }
                }
                else
                {
                    res=new PosPayResultModel()
                      {
                        IsSuccess = response.IsSuccess,
                        Message = response.ToString(),
                        UUID =
                            string.Format(
                                "{0}-{1}-{2}-{3}",
                                response.BusinessTime.ToString("yyyyMMddHHmmss"),
                                response.Reference,
                                response.PartnerID,
                                response.PosId
                                ),
                        Trace = response.Trace,
                        Status = response.Status
                    };


                }

            }
            catch (Exception ex)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                res = new PosPayResultModel() { IsSuccess = false, Message = "交易失败".ToResourceString() };
            }
          
            
            Container.GetExportedValue<ILogService>().WriteUmsTranLog("交易", res.UUID, res.Trace, payAmount, res.Message, outId);
            return res;
        }

        /// <summary>
        /// Cancels a prior transaction by its trace number in a single attempt, with no query
        /// fallback; appType is not used. The log entry carries the trace but no UUID or amount.
        /// </summary>
        public PosRefundResultModel Revoke(string trace,string appType="")
        {
            PosRefundResultModel res;
            try
            {
                var request = new QuanMingPayRepealRequest {OiginalTrace = trace};
                var response = Execute(request);
                res=new PosRefundResultModel() {IsSuccess = response.IsSuccess, Message = response.Message};
            }
            catch (Exception ex)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                res = new PosRefundResultModel() { IsSuccess = false, Message = "撤单失败".ToResourceString() };
            }

            Container.GetExportedValue<ILogService>().WriteUmsTranLog("撤单", "", trace, 0, res.Message, "");
            return res;
        }

        /// <summary>
        /// The uuid must be the value built by the pay methods: parts[0] is the 14-digit business
        /// time, parsed back into a DateTime, and parts[1] is the reference number, while later
        /// parts are unused. Parsing happens before the try, so a uuid without a dash or with a
        /// malformed timestamp throws to the caller instead of returning a failure result.
        /// </summary>
        public PosRefundResultModel Refund(string outId,string uuid, decimal refundAmount,string appType="")
        {
            PosRefundResultModel res=new PosRefundResultModel(){IsSuccess = false, Message = "退款失败".ToResourceString()};
            var parts = uuid.Split(new string[] { "-" }, StringSplitOptions.None);
            var oiginalDate = DateTime.ParseExact(parts[0], "yyyyMMddHHmmss", CultureInfo.CurrentCulture.DateTimeFormat);
            try
            {
                

                var request = new QuanMingPaySalesReturnRequest { OiginalDate = oiginalDate, OiginalReference = parts[1], ReturnAmount = refundAmount,OutId = outId};
               var response = Execute(request);
                // Unlike the pay methods, every failure here, including a user cancel, leads to up
                // to three queries spaced one second apart.
                if (!response.IsSuccess)
                {
                    int tryCount = 3;
                    while (tryCount-->0)
                    {
                        Thread.Sleep(1000);
                        var queryRequest = new QuanMingPayQueryRequest
                        {
                            OutId = outId
                        };
                        var queryResponse = this.Execute(queryRequest);
                        if (queryResponse.IsSuccess)
                        {
                            res = new PosRefundResultModel()
                            {
                                IsSuccess = queryResponse.IsSuccess,
                                Message = queryResponse.Message
                            };
                            break;
                        }
                    }
                }
                 // Unless a query confirmed the refund, the returned result reflects the refund
                 // response itself.
                 if (!res.IsSuccess) res = new PosRefundResultModel() { IsSuccess = response.IsSuccess, Message = response.Message };
            }
            catch (Exception ex)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                res = new PosRefundResultModel() { IsSuccess = false, Message = "退款失败".ToResourceString() };
            }

            // The refund log records the original uuid and amount but no trace or outId.
            Container.GetExportedValue<ILogService>().WriteUmsTranLog("退款", uuid, "", refundAmount, res.Message, "");
            return res;
           
        }

        /// <summary>
        /// Returns the IP from the TERMINF section of Pos.ini, or an empty string when the driver
        /// folder does not exist. As a side effect, Trans.ini is created with fixed app-type and
        /// transaction tables when missing; an existing file is left untouched.
        /// </summary>
        public string GetConfiguration()
        {
            if (!Directory.Exists(_driverPath))
            {
                return "";
            }
            var filename = System.IO.Path.Combine(_driverPath, "Trans.ini");
            if (!File.Exists(filename))
            {
                IniHelper.WriteValue("apptype", "00", "公共资源", filename);
                IniHelper.WriteValue("apptype", "01", "银行卡收款", filename);
                IniHelper.WriteValue("apptype", "02", "POS 通", filename);
                IniHelper.WriteValue("apptype", "03", "预付卡", filename);
                IniHelper.WriteValue("apptype", "04", "全民惠", filename);
                IniHelper.WriteValue("apptype", "05", "摄像头扫描", filename);
                IniHelper.WriteValue("apptype", "06", "省份在识别", filename);
                IniHelper.WriteValue("tran0", "05", "签到", filename);
                IniHelper.WriteValue("tran0", "01", "撤销", filename);
                IniHelper.WriteValue("tran0", "02", "退货", filename);
                IniHelper.WriteValue("tran0", "03", "余额查询", filename);
                IniHelper.WriteValue("tran0", "04", "交易明细", filename);
                IniHelper.WriteValue("tran0", "08", "打印交易汇总", filename);
                IniHelper.WriteValue("tran0", "09", "换班", filename);
                IniHelper.WriteValue("tran0", "10", "班次查询", filename);
                IniHelper.WriteValue("tran1", "00", "消费", filename);
                IniHelper.WriteValue("tran1", "11", "预授权", filename);
                IniHelper.WriteValue("tran1", "12", "预授权撤销", filename);
                IniHelper.WriteValue("tran1", "13", "预授权完成", filename);
                IniHelper.WriteValue("tran1", "14", "预授权完成撤销", filename);
                IniHelper.WriteValue("tran1", "15", "分期消费", filename);
                IniHelper.WriteValue("tran2", "00", "POS通", filename);
                IniHelper.WriteValue("tran2", "16", "订单查询", filename);
                IniHelper.WriteValue("tran3", "00", "消费", filename);
                IniHelper.WriteValue("tran4", "00", "消费", filename);
                IniHelper.WriteValue("tran6", "00", "识别", filename);
            }
           var configFile= System.IO.Path.Combine(_driverPath, "Pos.ini");
           return IniHelper.ReadValue("TERMINF", "IP", configFile);
        }

        /// <summary>
        /// A missing folder makes this a silent no-op. The DLL is reloaded only when the path
        /// differs from the current one. Only the IP comes from the caller; the other TERMINF keys
        /// are overwritten with the fixed values below on every call.
        /// </summary>
        public void SetConfiguration(string driverPath,string posIpAddress)
        {
            if (!Directory.Exists(driverPath))
            {
                return;
            }
            if (driverPath != _driverPath)
            {
                _driverPath = driverPath;
                LoadBankAllDll(_driverPath);
            }
            var configFile = System.IO.Path.Combine(_driverPath, "Pos.ini");
            IniHelper.WriteValue("TERMINF", "IP", posIpAddress, configFile);
            IniHelper.WriteValue("TERMINF", "ILOG_LEVEL", "6", configFile);
            IniHelper.WriteValue("TERMINF", "CONNTYPE", "1", configFile);
            IniHelper.WriteValue("TERMINF", "CONNSWITCH", "0", configFile);
            IniHelper.WriteValue("TERMINF", "TIMEOUT", "120", configFile);
            IniHelper.WriteValue("TERMINF", "PIN_COM", "16", configFile);
            IniHelper.WriteValue("TERMINF", "PIN_BAND", "1", configFile);
            IniHelper.WriteValue("TERMINF", "PIN_XOR", "0", configFile);
        }


        public PosPayResultModel QueryPayStatus(string outId)
        {
            throw new NotImplementedException();
        }
        
    
    }
}

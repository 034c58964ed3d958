using System;
using System.Globalization;
using SolnoVo.Infrastructure;

namespace SolnoVo.Modules.PosService.LakalaPay.Responses
{
    /// <summary>
    /// 拉卡拉应答消息（191字节定长报文）。
    /// The code holds no layout for this reply. The one below is laid out from the request record
    /// in LakalaPayRequestBase (same widths for the shared fields: reference 12, order number 44)
    /// and from what LakalaPayPos reads: status 0-1, message 2-41, partner 42-56, POS 57-64,
    /// batch 65-70, trace 71-78 (8 characters, as Revoke expects), time yyyyMMddHHmmss 79-92,
    /// reference 93-104, order number 105-148, payment type 149-150; bytes 151-190 are not read.
    /// </summary>
    public class LakalaPayResponse : ResponseBase
    {
        /// <summary>
        /// 00 交易成功
        /// </summary>
        public const string STATUS_00 = "00";

        /// <summary>
        /// 是否已成功
        /// </summary>
        public bool IsSuccess
        {
            get { return Status == STATUS_00; }
        }

        /// <summary>
        /// 应答码
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string PartnerID { get; private set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public string PosId { get; private set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public string BatchId { get; private set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public string Trace { get; private set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public DateTime BusinessTime { get; private set; }

        /// <summary>
        /// 系统参考号
        /// </summary>
        public string Reference { get; private set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OrderId { get; private set; }

        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string PaymentType { get; private set; }

        /// <summary>
        /// 根据返回值填充属性
        /// </summary>
        public void FillResponseData(byte[] originalResponse)
        {
            Status = SubstringResponse(originalResponse, 0, 2);
            Message = SubstringResponse(originalResponse, 2, 40).TrimEnd();
            PartnerID = SubstringResponse(originalResponse, 42, 15);
            PosId = SubstringResponse(originalResponse, 57, 8);
            BatchId = SubstringResponse(originalResponse, 65, 6);
            Trace = SubstringResponse(originalResponse, 71, 8);
            // A blank or malformed time leaves BusinessTime at its default.
            DateTime businessTime;
            if (DateTime.TryParseExact(SubstringResponse(originalResponse, 79, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out businessTime))
                BusinessTime = businessTime;
            Reference = SubstringResponse(originalResponse, 93, 12);
            OrderId = SubstringResponse(originalResponse, 105, 44);
            PaymentType = SubstringResponse(originalResponse, 149, 2);
        }

        /// <summary>
        /// 返回响应消息的文本形式，如"00:交易成功"
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Status, Message);
        }
    }
}

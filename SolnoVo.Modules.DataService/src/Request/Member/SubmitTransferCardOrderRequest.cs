/*
 * Submits a card-to-card transfer order. It pairs the old card (number, token and amount) with the
 * new card (number, token and amount), and carries the order-level totals, the operator, the
 * workstation, a remark and a list of PaymentWay entries. Every money field is a long and defaults
 * to 0. Nothing in the class checks that PayAmount, OrderAmount and the two card amounts agree, so
 * the caller must keep them consistent. PaymentList is never created here, so it stays null until
 * the caller assigns a list. Whether a null list is sent as an explicit null depends on the
 * serializer settings used for the request. The class is internal.
 */
using System.Collections.Generic;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 提交会员卡转卡订单(含票款)
    /// </summary>
    class SubmitTransferCardOrderRequest : RequestBase
    {
        /// <summary>
        /// 提交会员卡转卡订单(含票款)
        /// </summary>
        public SubmitTransferCardOrderRequest()
        {
            // Fixes the Api to the submit-transfer-card-order constant, so building the object and
            // filling its fields is all a caller does before sending it.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_ORDER_SUBMITTRANSFERCARDORDER;
        }

        /// <summary>
        /// 院线系统 会员正式版
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 社区外部订单号
        /// </summary>
        [JsonProperty(PropertyName = "outOrderId")]
        public string OutOrderId { get; set; }
        /// <summary>
        /// 订单需支付的金额
        /// </summary>
        [JsonProperty(PropertyName = "orderAmount")]
        public long OrderAmount { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public long PayAmount { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
        /// <summary>
        /// 工作站ID
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }
        /// <summary>
        /// 原卡
        /// </summary>
        [JsonProperty(PropertyName = "oldCardNo")]
        public string OldCardNo { get; set; }
        /// <summary>
        /// 原卡令牌 扣款用
        /// </summary>
        [JsonProperty(PropertyName = "oldCardToken")]
        public string OldCardToken { get; set; }
        /// <summary>
        /// 原卡金额
        /// </summary>
        [JsonProperty(PropertyName = "oldCardAmount")]
        public long OldCardAmount { get; set; }
        /// <summary>
        /// 新卡号
        /// </summary>
        [JsonProperty(PropertyName = "newCardNo")]
        public string NewCardNo { get; set; }
        /// <summary>
        /// 新卡令牌 新卡用
        /// </summary>
        [JsonProperty(PropertyName = "newCardToken")]
        public string NewCardToken { get; set; }
        /// <summary>
        /// 新卡金额
        /// </summary>
        [JsonProperty(PropertyName = "newCardAmount")]
        public long NewCardAmount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }
        /// <summary>
        /// 支付方式列表
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }
    }
}

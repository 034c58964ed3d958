using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// Reply to confirming a recharge or card order. OrderProcessType selects the next step the
    /// client takes.
    /// </summary>
    public class ConfirmChargeOrderResponse
    {
        /// <summary>
        /// 订单流程--第二次确认的时间才有该数值
        /// 常规订单模式-0&  CHARGE_CLOSE(关闭整个线上交易流程) 
        /// CHARGE_CARD_REFUND(完成退卡交易且退火成功且关闭线上整个交易流程)
        /// 接超订单模式-CHARGE_CONNET_CINEMA(接超流程，推送影院信息)
        /// CHARGE_RELATECARD_SUCCESS(影院连接成功后的相关处理即礼券/礼包/首次充值成功接口的处理）
        /// 推送短信是这个阶段处理
        /// </summary>
        [JsonProperty("orderProcessType")]
        public string OrderProcessType{get;set;}

        /// <summary>
        /// 绑定的卡号
        /// </summary>
        [JsonProperty("cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 有效期如果有的话
        /// </summary>
        [JsonProperty("expireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// 卡金额
        /// </summary>
        [JsonProperty("cardAmount")]
        public int CardAmount { get; set; }

        /// <summary>
        /// 可用券
        /// </summary>
        [JsonProperty("usefulBenTickets")]
        public int UsefulBenTickets { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 优惠券礼包统一数据结构
        /// </summary>
        [JsonProperty("couponGiftInfos")]
        public List<CouponGift> CouponGiftInfos { get; set; }

        /// <summary>
        /// 优惠券礼包统一数据结构
        /// </summary>
        public class CouponGift
        {
            /// <summary>
            /// 券模板Code
            /// </summary>
            [JsonProperty("couponTemplateCode")]
            public string CouponTemplateCode { get; set; }

            /// <summary>
            /// 模板名称
            /// </summary>
            [JsonProperty("couponTemplateName")]
            public string CouponTemplateName { get; set; }

            /// <summary>
            /// 每个券模板张数
            /// </summary>
            [JsonProperty("count")]
            public int Count { get; set; }
        }
    }
}

namespace SolnoVo.Modules.DataService.Response.Good
{
    using System;
    using Contract.Models.Pay;
    using Newtonsoft.Json;

    /// <summary>
    /// 获取商品订单信息集合列表响应实体
    /// </summary>
    internal class GetGoodsOrderInfoListResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// 实际支付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 工作站名称
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// 销售员
        /// </summary>
        [JsonProperty(PropertyName = "seller")]
        public string Seller { get; set; }
        
        /// <summary>
        /// 销售时间
        /// </summary>
        [JsonProperty(PropertyName = "gmtSell")]
        public DateTime GmtSell { get; set; }

        /// <summary>
        /// 订单状态 1==未出品，2==已制作已完成，3==已取消
        /// </summary>
        [JsonProperty(PropertyName = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }
    }
}

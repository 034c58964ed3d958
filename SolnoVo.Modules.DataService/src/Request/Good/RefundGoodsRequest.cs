/*
 * Request body for returning goods. It names the order by cinema, outside and order ids, records
 * the operator and workstation, and carries the number of portions, a flag for returning stock to
 * the warehouse, and the list of payment ways. PaymentList is a reference type the constructor
 * leaves null, so a caller must assign a list before adding entries.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 退货
    /// </summary>
    class RefundGoodsRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed at construction. Amount and IsReturnBack are value types, so if
        /// never set they hold 0 and false.
        /// </summary>
        public RefundGoodsRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_REFUNDGOODS;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 外部ID 
        /// </summary>
        [JsonProperty(PropertyName = "outId")]
        public string OutId { get; set; }

        /// <summary>
        /// 订单ID 
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 工作站ID
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }
        /// <summary>
        /// 工作站名称
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// 退货份数
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public int Amount { get; set; }

        /// <summary>
        /// 是否退货给仓库 true:是,false:否
        /// </summary>
        [JsonProperty(PropertyName = "isReturnBack")]
        public bool IsReturnBack { get; set; }

        /// <summary>
        /// 支付方式列表
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

    }
}

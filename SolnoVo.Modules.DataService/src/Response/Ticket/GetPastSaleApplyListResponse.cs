using System;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 补票申请列表响应值
    /// </summary>
    internal class GetPastSaleApplyListResponse
    {
        /// <summary>
        /// 补票单编号
        /// </summary>
        [JsonProperty(PropertyName = "pastSaleApplyNo")]
        public string PastSaleApplyNo { get; set; }

        /// <summary>
        /// 原交易流水号
        /// </summary>
        [JsonProperty(PropertyName = "applyNo")]
        public string ApplyNo { get; set; }

        /// <summary>
        /// 影片编号
        /// </summary>
        [JsonProperty(PropertyName = "filmLinkId")]
        public string FilmLinkId { get; set; }

        /// <summary>
        /// 影片名称
        /// </summary>
        [JsonProperty(PropertyName = "filmName")]
        public string FilmName { get; set; }

        /// <summary>
        /// 放映时间
        /// </summary>
        [JsonProperty(PropertyName = "startDateTime")]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 影厅CODE
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        [JsonProperty(PropertyName = "hallName")]
        public string HallName { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 票类型编号
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeId")]
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票类型名称
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeName")]
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 票量
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public int TicketCount { get; set; }

        /// <summary>
        /// 申请人
        /// </summary>
        [JsonProperty(PropertyName = "createUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        [JsonProperty(PropertyName = "applyTime")]
        public DateTime ApplyTime { get; set; }

        /// <summary>
        /// 补票单状态
        /// </summary>
        [JsonProperty(PropertyName = "applyStatus")]
        public string ApplyStatus { get; set; }
    }
}

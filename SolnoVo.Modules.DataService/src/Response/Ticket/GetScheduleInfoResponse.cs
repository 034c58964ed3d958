/*
 * Full detail for one schedule as read from JSON. It is close in shape to GetSchedulesResponse but
 * adds price lists per ticket type, per seat area as AreaPriceResponse, and for service fees. It
 * embeds a FilmResponse and a throughList of further entries of this same type, so linked showings
 * nest as the payload gives them. It has no hall seat count, sale count, through status or
 * block-booking price, and it adds a leastPriceFlag string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// ShowDateTime is filled from the startDateTime key, not from a showDateTime key.
    /// StandardPrice and LeastPrice are decimal, while SaleStatus, BlockBookingFlag and
    /// LeastPriceFlag stay raw strings. Each of the four lists is null when its key is missing, so
    /// iterating TicketTypePrices, AreaPrices, ServiceFees or ThroughList without a null check
    /// throws when the payload omits them.
    /// </summary>
    class GetScheduleInfoResponse
    {
        /// <summary>
        /// 场次ID
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 场次key
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }

        /// <summary>
        /// 影院Id
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 放映时间
        /// </summary>
        [JsonProperty(PropertyName = "startDateTime")]
        public DateTime ShowDateTime { get; set; }

        /// <summary>
        /// 场次停售时间
        /// </summary>
        [JsonProperty(PropertyName = "stopSellingTime")]
        public DateTime StopSellingTime { get; set; }

        /// <summary>
        /// 影厅编号
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        [JsonProperty(PropertyName = "hallName")]
        public string HallName { get; set; }

        /// <summary>
        ///场次标准票价
        /// </summary>
        [JsonProperty(PropertyName = "standardPrice")]
        public decimal StandardPrice { get; set; }

        /// <summary>
        ///场次票种最低价
        /// </summary>
        [JsonProperty(PropertyName = "leastPrice")]
        public decimal LeastPrice { get; set; }

        /// <summary>
        /// 场次售票状态
        /// </summary>
        [JsonProperty(PropertyName = "saleStatus")]
        public string SaleStatus { get; set; }

        /// <summary>
        /// 场次是否区域售票
        /// </summary>
        [JsonProperty(PropertyName = "blockBookingFlag")]
        public string BlockBookingFlag { get; set; }

        /// <summary>
        /// 最低价标识
        /// </summary>
        [JsonProperty(PropertyName = "leastPriceFlag")]
        public string LeastPriceFlag { get; set; }

        /// <summary>
        /// 影片信息
        /// </summary>
        [JsonProperty(PropertyName = "film")]
        public FilmResponse Film { get; set; }

        /// <summary>
        /// 连场信息
        /// </summary>
        [JsonProperty(PropertyName = "throughList")]
        public List<GetScheduleInfoResponse> ThroughList { get; set; }

        /// <summary>
        ///场次票种价格
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypePrices")]
        public List<TicketTypePriceResponse> TicketTypePrices { get; set; }

        /// <summary>
        ///场次区域价格
        /// </summary>
        [JsonProperty(PropertyName = "areaPrices")]
        public List<AreaPriceResponse> AreaPrices { get; set; }

        /// <summary>
        /// 场次服务费
        /// </summary>
        [JsonProperty(PropertyName = "serviceFees")]
        public List<ServiceFeeResponse> ServiceFees { get; set; }
    }
}

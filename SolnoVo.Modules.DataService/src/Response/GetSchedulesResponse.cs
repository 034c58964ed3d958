/*
 * Describes one cinema show schedule as Newtonsoft.Json reads it from JSON, with each property
 * bound through its JsonProperty key rather than its C# name. A schedule carries its film as a
 * FilmResponse and optional block-booking prices in the nested BlockBookingPriceModel. It also
 * carries a throughList of further schedules of this same type, so linked showings nest as deep as
 * the payload goes. The booking and reserve list responses embed this type as their schedule, so a
 * change here also changes what those payloads yield. Keys absent from the JSON leave defaults:
 * null strings, lists and objects, zero numbers, and DateTime.MinValue dates.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SolnoVo.Modules.DataService.Response.Ticket;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// ShowDateTime is bound to the startDateTime key, so code reading ShowDateTime gets the JSON
    /// start time even though the names differ. Renaming the C# property keeps that binding, but
    /// editing the key string breaks it. ThroughStatus, SaleStatus, BlockBookingFlag and PriceType
    /// stay raw strings, so callers compare text codes rather than bools or enums. Prices are
    /// decimal, so base-ten amounts stay exact: 0.1 plus 0.2 sums to exactly 0.3. BlockBookingPrice
    /// is null when the blockBookingPrice key is missing or null, and ThroughList behaves the same
    /// way, so both need a null check before use.
    /// </summary>
    class GetSchedulesResponse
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
        /// 影厅座位数
        /// </summary>
        [JsonProperty(PropertyName = "hallSeatCount")]
        public int HallSeatCount { get; set; }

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
        /// 该场次是否含有连场
        /// </summary>
        [JsonProperty(PropertyName = "throughStatus")]
        public string ThroughStatus { get; set; }
        /// <summary>
        /// 该场次的销售状态
        /// </summary>
        [JsonProperty(PropertyName = "saleStatus")]
        public string SaleStatus { get; set; }

        /// <summary>
        /// 售票总量
        /// </summary>
        [JsonProperty(PropertyName = "saleCount")]
        public int SaleCount { get; set; }

        /// <summary>
        /// 场次是否区域售票
        /// </summary>
        [JsonProperty(PropertyName = "blockBookingFlag")]
        public string BlockBookingFlag { get; set; }

        /// <summary>
        /// 连场场次
        /// </summary>
        [JsonProperty(PropertyName = "throughList")]
        public List<GetSchedulesResponse> ThroughList { get; set; }

        /// <summary>
        /// 影片
        /// </summary>
        [JsonProperty(PropertyName = "film")]
        public FilmResponse Film { get; set; }

        /// <summary>
        /// 区域售票信息
        /// </summary>
        [JsonProperty(PropertyName = "blockBookingPrice")]
        public BlockBookingPriceModel BlockBookingPrice { get; set; }

        /// <summary>
        /// 区域售票价格
        /// </summary>
        public class BlockBookingPriceModel
        {
            /// <summary>
            /// 优惠类型，0、区域售票
            /// </summary>
            [JsonProperty(PropertyName = "priceType")]
            public string PriceType { get; set; }

            /// <summary>
            /// 票种价格关联的票种Id
            /// </summary>
            [JsonProperty(PropertyName = "ticketTypeId")]
            public string TicketTypeId { get; set; }

            /// <summary>
            /// 场次售卖价格（含服务费）
            /// </summary>
            [JsonProperty(PropertyName = "schedulePrice")]
            public decimal SchedulePrice { get; set; }

            /// <summary>
            /// 标准定价
            /// </summary>
            [JsonProperty(PropertyName = "standardShowPrice")]
            public decimal StandardShowPrice { get; set; }

            /// <summary>
            /// 服务费
            /// </summary>
            [JsonProperty(PropertyName = "serviceFee")]
            public decimal ServiceFee { get; set; }
        }
    }
}

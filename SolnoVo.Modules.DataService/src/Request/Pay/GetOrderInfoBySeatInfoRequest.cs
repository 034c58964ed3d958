/*
 * Finds an order from a schedule id plus seat code within a cinema, recording the operator;
 * IsPlayThrough marks a quick ticket pickup.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 通过场次Id+座位号+扫描终端编号查询订单情况
    /// </summary>
    internal class GetOrderInfoBySeatInfoRequest : RequestBase
    {
        /// <summary>
        /// IsPlayThrough is a bool, so it defaults to false and is written as JSON true or false;
        /// the other four fields are strings left null until set.
        /// </summary>
        public GetOrderInfoBySeatInfoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERINFOBYSEATINFO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 场次ID
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 座位号
        /// </summary>
        [JsonProperty(PropertyName = "seatCode")]
        public string SeatCode { get; set; }

        /// <summary>
        /// 操作人ID
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 是否快速取票
        /// </summary>
        [JsonProperty(PropertyName = "isPlayThrough")]
        public bool IsPlayThrough { get; set; }

    }
}

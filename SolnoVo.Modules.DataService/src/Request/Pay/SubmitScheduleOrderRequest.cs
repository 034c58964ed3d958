/*
 * Extends SubmitOrderRequest with a single ticketTypeId field. Because its constructor runs after
 * the base one, it carries ApiName.YKSE_SOLNOVO_ORDER_SUBMITSCHEDULEORDER as its Api value.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 统一票下单
    /// </summary>
    class SubmitScheduleOrderRequest : SubmitOrderRequest
    {
        public SubmitScheduleOrderRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITSCHEDULEORDER;
        }

        /// <summary>
        /// 票类型Id
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeId")]
        public string TicketTypeId { get; set; }
    }
}

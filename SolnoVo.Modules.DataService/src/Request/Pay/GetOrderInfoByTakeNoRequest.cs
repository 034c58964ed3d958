/*
 * Finds an order by its ticket pickup code within a cinema, together with the operator's user id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 通过取票号+扫描终端编号查询订单情况
    /// </summary>
    internal class GetOrderInfoByTakeNoRequest : RequestBase
    {
        /// <summary>
        /// The pickup code goes in PrintCode; this class and GetOrderInfoByTicketNoRequest differ
        /// only in that field and the Api constant set here.
        /// </summary>
        public GetOrderInfoByTakeNoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERINFOBYTAKENO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 取票号
        /// </summary>
        [JsonProperty(PropertyName = "printCode")]
        public string PrintCode { get; set; }

        /// <summary>
        /// 操作人ID 
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
        
    }
}

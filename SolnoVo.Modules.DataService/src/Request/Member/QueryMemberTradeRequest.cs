/*
 * Pages through the consumption records of one member card. The keys mix styles: leaseCode is
 * camelCase, while cinema_link_id, card_no, charge_type, page_no and page_size are snake_case.
 * Renaming an attribute changes the wire key. ChargeType and the paging fields are ints, so they
 * are sent as 0 when left unset.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 会员卡消费查询
    /// </summary>
    public class QueryMemberTradeRequest : RequestBase
    {
        /// <summary>
        /// 会员卡消费查询
        /// </summary>
        public QueryMemberTradeRequest()
        {
            // Binds the request to the TAOBAO_-prefixed card get-orders constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.TAOBAO_SOLNOVO_CARD_GETORDERS;
        }

        /// <summary>
        /// 影城ID
        /// </summary>
        [JsonProperty(PropertyName = "cinema_link_id")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "card_no")]
        public string CardNo { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        [JsonProperty(PropertyName = "charge_type")]
        public int ChargeType { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        [JsonProperty(PropertyName = "page_no")]
        public int PageNo { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        [JsonProperty(PropertyName = "page_size")]
        public int PageSize { get; set; }
    }
}

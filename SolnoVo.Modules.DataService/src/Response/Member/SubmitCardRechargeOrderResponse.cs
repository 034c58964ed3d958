/*
 * Holds a JSON reply carrying an order ID, a card number, the remaining card amount, a pay code
 * and an order status, filled by Newtonsoft.Json from the key in each attribute.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// Keys are read by the attribute strings, including the spelling effctiveDate, so editing a
    /// string stops that property from being filled. EffctiveDate stays text and is not parsed
    /// here, and CardAmount is a long. A missing key leaves a string null and a number 0.
    /// </summary>
    public class SubmitCardRechargeOrderResponse
    {
        //100:会员 200:POS卡账户
        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        //POS订单号
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        //POS卡介质号
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        //生效日期 yyyy-MM-dd HH:mm:ss
        [JsonProperty(PropertyName = "effctiveDate")]
        public string EffctiveDate { get; set; }

        //卡账户剩余金额(分)
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        //使用本影院剩余返兑票
        [JsonProperty(PropertyName = "usefulBenTickets")]
        public int UsefulBenTickets { get; set; }

        //切换影院的cinemaLink
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        //0-正常状态 1-订单已失效（只在重新下单的时候返回，继续使用时别用这个值，但可以继续轮询peyCode）
        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        //支付方式
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }
    }
}

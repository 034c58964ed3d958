namespace SolnoVo.Contract.Models.Member
{
    using SolnoVo.Contract.Models.Pay;
    /// <summary>
    /// 轮训会员信息模型
    /// </summary>
    public class CardOrderInfoModel
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get; set; }
       

    }
}

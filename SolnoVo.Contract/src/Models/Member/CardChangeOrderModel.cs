namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 会员更换芯片模型
    /// </summary>
    public class CardChangeOrderModel : CardSoldOrderModel
    {
        /// <summary>
        /// 会员更换芯片
        /// </summary>
        public const string CHANGE_CARD = "CHANGE_CARD";
        
        /// <summary>
        /// 会员补办
        /// </summary>
        public const string REISSUE_CARD = "REISSUE_CARD";
        
        /// <summary>
        /// 补卡凭证
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 原卡号
        /// </summary>
        public string OldCardNo { get; set; }

        /// <summary>
        /// 更换类型 [CHANGE_CARD：芯片更换，REISSUE_CARD：意外补办]
        /// </summary>
        public string ChangeType { get; set; }
    }
}

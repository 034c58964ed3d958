namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 会员卡种升级提示消息实体
    /// </summary>
    public class CardRuleUpgradeNoticeModel
    {
        /// <summary>
        /// 会员卡编号
        /// </summary>
        public string CardNo { get; set; }
        
        /// <summary>
        /// 会员价是否提示
        /// </summary>
        public bool ShowNoticePOS { get; set; }

        /// <summary>
        /// 奖励形式
        /// </summary>
        public int GradeType { get; set; }

        /// <summary>
        /// 升级是否更换会员卡
        /// </summary>
        public bool UpgradeChangeCard { get; set; }

        /// <summary>
        /// 升级前套餐编码
        /// </summary>
        public string RuleId { get; set; }

        /// <summary>
        /// 升级前套餐名称
        /// </summary>
        public string RuleName { get; set; }

        /// <summary>
        /// 升级后套餐编码
        /// </summary>
        public string GradeRuleId { get; set; }

        /// <summary>
        /// 升级后套餐名称
        /// </summary>
        public string UpgradeRuleName { get; set; }
    }
}

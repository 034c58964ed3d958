namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// Implicit values starting at 0 and following the listed order. Add new members only at the
    /// end so stored values keep their meaning.
    /// </summary>
    public enum NoCardConfigEnum
    {
        /// <summary>
        /// 修改支付密码
        /// </summary>
        ModifyPassword,

        /// <summary>
        /// 无卡人脸激活
        /// </summary>
        NocardPermit,

        /// <summary>
        /// 开卡
        /// </summary>
        OpenCard,

        /// <summary>
        /// 消费
        /// </summary>
        Consume,

        /// <summary>
        /// 充值
        /// </summary>
        Recharge,

        /// <summary>
        /// 负充值
        /// </summary>
        RechargeNegative,

        /// <summary>
        /// 无卡修改资料
        /// </summary>
        ModifyData,

        /// <summary>
        /// 冻结
        /// </summary>
        Freeze,

        /// <summary>
        /// 解挂失
        /// </summary>
        CancelLoss,

        /// <summary>
        /// 激活
        /// </summary>
        Activate,

        /// <summary>
        /// 退款
        /// </summary>
        ReturnMoney,

        /// <summary>
        /// 合卡
        /// </summary>
        CardCombine,

        /// <summary>
        /// 退卡
        /// </summary>
        ReturnCard,

        /// <summary>
        /// 无卡修改会员规则
        /// </summary>
        ModifyCardRule,

        /// <summary>
        /// 换卡
        /// </summary>
        ChangeCard,

        /// <summary>
        /// 赠送积分
        /// </summary>
        SendScore,
        /// <summary>
        /// 无卡输入卡号查询
        /// </summary>
        EnterCardNumber
    }
}

namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// Values start at 1, not 0, so default(CardStatusEnum) is not a named member. Use INIT = 7 for
    /// not activated.
    /// </summary>
    public enum CardStatusEnum
    {
        /// <summary>
        /// 激活
        /// </summary>
        ENABLED = 1,

        /// <summary>
        /// 已过期激活
        /// </summary>
        TIMEOUT_ENABLED = 2,

        /// <summary>
        /// 冻结
        /// </summary>
        FROZEN = 3,

        /// <summary>
        /// 挂失
        /// </summary>
        LOSS = 4,

        /// <summary>
        /// 未激活 已过期
        /// </summary>
        TIMEOUT_DISABLE = 5,

        /// <summary>
        /// 销户
        /// </summary>
        DESTROY = 6,

        /// <summary>
        /// 未激活
        /// </summary>
        INIT = 7
    }
}

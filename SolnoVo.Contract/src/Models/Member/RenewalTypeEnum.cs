namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// NONE = 0 is the default value, so an unset field means renewal is not allowed.
    /// </summary>
    public enum RenewalTypeEnum
    {
        /// <summary>
        /// 不允许续期
        /// </summary>
        NONE,

        /// <summary>
        /// 按 RenewalFee 续期
        /// </summary>
        ONLY,

        /// <summary>
        /// 按 RenewalRules 续期
        /// </summary>
        RULE
    }
}

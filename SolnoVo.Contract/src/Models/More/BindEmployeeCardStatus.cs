namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// 绑定状态枚举
    /// </summary>
    public enum BindEmployeeCardStatus
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 0,

        /// <summary>
        /// 未绑定
        /// </summary>
        UnBinding = 1,

        /// <summary>
        /// 已绑定
        /// </summary>
        Binding = 2,

        /// <summary>
        /// 已冻结
        /// </summary>
        Freezed = 3
    }
}

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// Values start at 0 and INIT is the default. This enum has more states than ApprovalStatus, so
    /// the two do not convert into each other directly.
    /// </summary>
    public enum ApplyManageStatus
    {
        /// <summary>
        /// 待审核
        /// </summary>
        INIT = 0,
        /// <summary>
        /// 通过（未发起）
        /// </summary>
        PASSED = 1,
        /// <summary>
        /// 拒绝
        /// </summary>
        REJECTED = 2,
        /// <summary>
        /// 执行中（已发起）
        /// </summary>
        PROCESS = 3,
        /// <summary>
        /// 发起失败
        /// </summary>
        SEND_FAILED = 4
    }
}

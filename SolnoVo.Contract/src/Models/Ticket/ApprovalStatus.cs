namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// Implicit values: INIT is 0, PASSED is 1, REJECTED is 2. These match the first three values
    /// of ApplyManageStatus.
    /// </summary>
    public enum ApprovalStatus
    {
        /// <summary>
        /// 待审核
        /// </summary>
        INIT,
        /// <summary>
        /// 通过
        /// </summary>
        PASSED,
        /// <summary>
        /// 拒绝
        /// </summary>
        REJECTED
    }
}

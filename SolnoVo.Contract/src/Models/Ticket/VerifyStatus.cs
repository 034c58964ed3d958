namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// Implicit values from 0, so PASSED is the default value. An unset field therefore looks the
    /// same as a passed one.
    /// </summary>
    public enum VerifyStatus
    {
        /// <summary>
        /// 已审核
        /// </summary>
        PASSED ,
        /// <summary>
        /// 已检票
        /// </summary>
        SHOWED,
        /// <summary>
        /// 已退款
        /// </summary>
        REFUNDED ,
        /// <summary>
        /// 未出票
        /// </summary>
        NOT_EXIST ,
        /// <summary>
        /// 设备无效（服务端未给校验状态）
        /// </summary>
        INVALID_DEVICE,
    }
}

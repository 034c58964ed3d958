namespace SolnoVo.Contract.Models.Pos
{
    /// <summary>
    /// POS交易类型
    /// </summary>
    public enum TransTypeEnum
    {
        /// <summary>
        /// 消费
        /// </summary>
        Sale,

        /// <summary>
        /// 撤销
        /// </summary>
        Revoke,

        /// <summary>
        /// 退货
        /// </summary>
        Refund
    }
}

using SolnoVo.Contract.Models.Pos;

namespace SolnoVo.Contract.Interface.PosService
{
    /// <summary>
    /// Payment terminal driver. Each instance comes from IPosService, and outId is the reference
    /// that ties a terminal transaction to an internal order.
    /// </summary>
    public interface IPos
    {
        /// <summary>
        /// 扫码支付
        /// </summary>
        /// <param name="outId">内部订单Id（支付参考号）</param>
        /// <param name="payAmount">支付金额</param>
        /// <returns></returns>
        PosPayResultModel QrCodePay(string outId, decimal payAmount);
        /// <summary>
        /// 银行卡支付
        /// </summary>
        /// <param name="outId">内部订单Id（支付参考号）</param>
        /// <param name="payAmount">支付金额</param>
        /// <returns></returns>
        PosPayResultModel BankCardPay(string outId, decimal payAmount);
        /// <summary>
        /// 撤销消费交易
        /// </summary>
        /// <param name="trace">撤销凭证号</param>
        /// <returns></returns>
        PosRefundResultModel Revoke(string trace, string appType = "");
        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="outId">内部订单Id（支付参考号）</param>
        /// <param name="uuid">原交易uuid</param>
        /// <param name="refundAmount">退款金额</param>
        /// <returns></returns>
        PosRefundResultModel Refund(string outId, string uuid, decimal refundAmount, string appType = "");
        /// <summary>
        /// 获取POS配置信息
        /// </summary>
        /// <returns></returns>
        string GetConfiguration();
        /// <summary>
        /// 设置POS配置
        /// </summary>
        /// <param name="driverPath">动态链接库所在目录</param>
        /// <param name="posIpAddress">Pos机IP地址</param>
        void SetConfiguration(string driverPath, string posIpAddress);

        /// <summary>
        /// Looks up a payment by the same outId used in QrCodePay or BankCardPay, so a payment
        /// whose result was not received can be checked again.
        /// </summary>
        PosPayResultModel QueryPayStatus(string outId);
    }

}

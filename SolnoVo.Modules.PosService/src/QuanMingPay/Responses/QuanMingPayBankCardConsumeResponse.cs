/*
 * Reports bank-card consumption, so PaymentKind is always BankCard whatever the response content.
 */
namespace SolnoVo.Modules.PosService.QuanMingPay.Responses
{
    /// <summary>
    /// 全民付普通银行卡消费回应
    /// </summary>
    public class QuanMingPayBankCardConsumeResponse : QuanMingPayConsumeResponse
    {
        public override PaymentKinds PaymentKind
        {
            get { return PaymentKinds.BankCard; }
        }
    }
}

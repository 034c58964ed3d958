namespace SolnoVo.Modules.PosService.QuanMingPay.Requests
{
    /// <summary>
    /// 银行卡消费
    /// </summary>
    public class QuanMingPayBankCardConsumeRequest : QuanMingPayRequestBase<QuanMingPayResponse>
    {


        /// <summary>
        /// 获取应用类型
        /// </summary>
        protected override string InternelAppType { get { return APP_TYPE_BANK_CARD; } }
        /// <summary>
        /// 获取交易类型
        /// </summary>
        protected override string InternelTrans { get { return TRANS_CONSUME; } }

        /// <summary>
        /// 获取进入内部后的金额
        /// </summary>
        protected override decimal InternelAmount { get { return Amount; } }
        /// <summary>
        /// 获取交易金额
        /// </summary>
        public decimal Amount { get; set; }


    }
}

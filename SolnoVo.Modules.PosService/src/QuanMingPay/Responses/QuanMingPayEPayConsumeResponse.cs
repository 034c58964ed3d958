/*
 * Works out which wallet paid an electronic consumption by searching BankNo for marker substrings;
 * a null or unmatched BankNo gives Unknown.
 */
using System;
using System.Linq;

namespace SolnoVo.Modules.PosService.QuanMingPay.Responses
{
    /// <summary>
    /// 全民付电子支付消费回应
    /// </summary>
    public class QuanMingPayEPayConsumeResponse : QuanMingPayConsumeResponse
    {
        public override PaymentKinds PaymentKind
        {
            get
            {
                if (BankNo == null) return PaymentKinds.Unknown;

                // WeiXin is checked first, so a BankNo that contains both markers is reported as
                // WeiXin.
                if (BankNo.Contains("WXQB")) return PaymentKinds.WeiXin;
                if (BankNo.Contains("0ZFB")) return PaymentKinds.Alipay;

                return PaymentKinds.Unknown;
            }
        }
    }
}

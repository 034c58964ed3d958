/*
 * Describes a return against an earlier sale. Besides the common app type and the sales-return
 * transaction code, it identifies the original transaction by its date and reference number and
 * supplies the amount to give back.
 */
using SolnoVo.Modules.PosService.QuanMingPay.Responses;
using System;

namespace SolnoVo.Modules.PosService.QuanMingPay.Requests
{
    /// <summary>
    /// 全民付退货请求
    /// </summary>
    public class QuanMingPaySalesReturnRequest : QuanMingPayRequestBase<QuanMingPayResponse>
    {
        protected override string InternelAppType
        {
            get { return APP_TYPE_COMMON; }
        }

        protected override string InternelTrans
        {
            get { return TRANS_SALES_RETURN; }
        }

        /// <summary>
        /// 原交易日期
        /// </summary>
        public DateTime OiginalDate { get; set; }

        /// <summary>
        /// The nullable hook always carries a value, so an unset OiginalDate is passed on as the
        /// default DateTime.
        /// </summary>
        protected override DateTime? InternelOiginalDate
        {
            get { return OiginalDate; }
        }

        /// <summary>
        /// 原交易参考号
        /// </summary>
        public string OiginalReference { get; set; }

        protected override string InternelOiginalReference
        {
            get { return OiginalReference; }
        }

        /// <summary>
        /// 退货金额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// ReturnAmount is what the base amount hook reports for this request; no range or sign
        /// check is made here.
        /// </summary>
        protected override decimal InternelAmount
        {
            get { return ReturnAmount; }
        }
    }
}

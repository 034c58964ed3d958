/*
 * Describes a transaction-detail query. It fixes the common app type and the detail transaction
 * code, and passes the original transaction's date and reference number to the base request
 * through its protected override hooks.
 */
using SolnoVo.Modules.PosService.QuanMingPay.Responses;
using System;

namespace SolnoVo.Modules.PosService.QuanMingPay.Requests
{
    /// <summary>
    /// 交易查询请求
    /// </summary>
    public class QuanMingPayQueryRequest : QuanMingPayRequestBase<QuanMingPayResponse>
    {
        protected override string InternelAppType
        {
            get { return APP_TYPE_COMMON; }
        }

        protected override string InternelTrans
        {
            get { return TRANS_DETAIL; }
        }

        /// <summary>
        /// 原交易日期
        /// </summary>
        public DateTime OiginalDate { get; set; }

        /// <summary>
        /// Converting to the nullable type means this hook never returns null, so an unset
        /// OiginalDate is passed on as the default DateTime value.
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
    }
}

using SolnoVo.Modules.PosService.LakalaPay.Responses;
using System;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    /// <summary>
    /// 消费退货：原交易由原交易日期和参考号确定
    /// </summary>
    public class LakalaSalesReturnRequest : LakalaPayRequestBase<LakalaPayResponse>
    {
        protected override string InternelTrans
        {
            // As in LakalaPayRepealRequest, AppType "1" selects a bank card return; any other
            // value selects a QR return.
            get { return AppType == "1" ? TRANS_SALES_RETURN : TRANS_SCAN_RETURN; }
        }

        protected override DateTime? InternelOiginalDate
        {
            get { return OiginalDate; }
        }

        protected override string InternelOiginalReference
        {
            get { return OiginalReference; }
        }

        protected override decimal InternelAmount
        {
            get { return ReturnAmount; }
        }

        public string AppType { get; set; }

        /// <summary>
        /// 原交易日期
        /// </summary>
        public DateTime OiginalDate { get; set; }

        /// <summary>
        /// 原交易参考号
        /// </summary>
        public string OiginalReference { get; set; }

        /// <summary>
        /// 退货金额
        /// </summary>
        public decimal ReturnAmount { get; set; }
    }
}

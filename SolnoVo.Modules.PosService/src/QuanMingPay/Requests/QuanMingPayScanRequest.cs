/*
 * Describes a scan transaction using the scan app type and the scan transaction code, with results
 * typed as QuanMingPayScanResponse.
 */
using SolnoVo.Modules.PosService.QuanMingPay.Responses;

namespace SolnoVo.Modules.PosService.QuanMingPay.Requests
{
    public class QuanMingPayScanRequest : QuanMingPayRequestBase<QuanMingPayScanResponse>
    {
        protected override string InternelAppType
        {
            get { return APP_TYPE_SCAN; }
        }

        protected override string InternelTrans
        {
            get { return TRANS_SCAN; }
        }

        /// <summary>
        /// Unlike the other requests here, this one overrides VerifyLRC to return false instead of
        /// keeping the base setting.
        /// </summary>
        public override bool VerifyLRC
        {
            get
            {
                return false;
            }
        }
    }
}

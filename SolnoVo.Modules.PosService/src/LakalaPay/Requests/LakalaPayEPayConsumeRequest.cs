/*
 * Scan-code consume request: its overrides give the base class app type "9", the scan-consume
 * transaction code and the amount, with replies typed as LakalaPayConsumeResponse.
 */
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    public class LakalaPayEPayConsumeRequest : LakalaPayRequestBase<LakalaPayConsumeResponse>
    {
        protected override string InternelAppType
        {
            get { return "9"; }
        }

        protected override string InternelTrans
        {
            get { return TRANS_SCAN_CONSUME; }
        }

        protected override decimal InternelAmount
        {
            get { return Amount; }
        }

        /// <summary>
        /// Read unchanged through InternelAmount.
        /// </summary>
        public decimal Amount { get; set; }
    }
}

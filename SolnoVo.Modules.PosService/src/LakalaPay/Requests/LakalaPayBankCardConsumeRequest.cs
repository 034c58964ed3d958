/*
 * Bank-card consume request: its overrides give the base class the bank-card transaction code and
 * the amount, with replies typed as LakalaPayResponse.
 */
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    internal class LakalaPayBankCardConsumeRequest : LakalaPayRequestBase<LakalaPayResponse>
    {
        protected override string InternelTrans
        {
            get { return TRANS_BANKCARD_CONSUME; }
        }

        protected override decimal InternelAmount
        {
            get { return Amount; }
        }

        /// <summary>
        /// Passed through unchanged as InternelAmount.
        /// </summary>
        public decimal Amount { get; set; }
    }
}

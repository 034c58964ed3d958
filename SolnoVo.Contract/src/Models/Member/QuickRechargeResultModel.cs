/*
 * Quick recharge outcome: cancel and success flags, failure message and recharge result.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class QuickRechargeResultModel
    {
        public bool IsCancel { get; set; }
        public bool IsSuccess { get; set; }
        public string FailMessage { get; set; }
        public CardRechargeResultModel Result { get; set; }
    }
}

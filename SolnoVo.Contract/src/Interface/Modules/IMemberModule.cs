/*
 * Declares navigation into member screens (card opening, recharge, refunds, card management,
 * activities and point redemption) and the card reads other modules call. Reads come in two
 * shapes: GetCardInfo returns the card itself, while GetCardInfoForConsume returns a bool and
 * hands back the card and account through out parameters.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Models.Member;

namespace SolnoVo.Contract.Interface.Modules
{
    public interface IMemberModule
    {
        object GetMemberView();

        void GoMemberView();

        void GoCustomMadeAndPresetView();

        void GoCardPresetDetailView(CardPresetDetailModel model, int mode = 0);

        void GoOpenCardView();

        void GoOpenCardSuccessView(OpenCardResultModel model, int mode);

        void GoRechargeView();

        void GoRechargeSuccessView(RechargeResultModel model);

        void GoCardManageView();

        /// <summary>
        /// isCanQuery defaults to true; the string overload below looks up a known card number
        /// instead.
        /// </summary>
        CardInfoModel GetCardInfo(bool isCanQuery = true);

        /// <summary>
        /// 获取卡详情和账户详情用于消费
        /// </summary>
        /// <param name="isCanQuery">是否可快速使用？存储当前卡信息</param>
        /// <returns></returns>
        bool GetCardInfoForConsume(bool isCanQuery, out CardInfoModel cardInfo, out MemberAccountModel memberAccountInfo);

        CardInfoModel GetCardInfo(string cardNo);

        CardRechargeResultModel ShowQuickRechargeView(CardInfoModel cardInfo);

        void GoCardActivityView();

        void GoNoRealCardOpenCardView();

        void GoRefundChargeView();

        void GoRefundChargeSuccessView(decimal refundAmount, string cardNo, string cardType, decimal balance, string expireDare);

        void ShowMemberCardDetailView(CardInfoModel card);

        void GoModifyMemberInfoSuccessView(MemberAccountModel model);

        void GoMemberActivationSuccessSuccessView(MemberActivationResultModel model);

        void GoCardMergeSucessView(TransferCardResultModel transferCardResult);

        void GoPointRedeemView();

        string GetCardChip();

        /// <summary>
        /// Besides the bool result, two out values come back: a flag named
        /// isBackPasswordAuthorization and an account string.
        /// </summary>
        bool GoReadCardForAuthorization(string userRight, out bool isBackPasswordAuthorization, out string account);
    }
}

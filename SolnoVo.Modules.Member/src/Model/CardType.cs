/*
 * Supplies the fixed list of card types to choose from. Each entry pairs a CardTypeEnum name, used
 * as the key, with display text run through ToResourceString, and the four entries come back in a
 * fixed order.
 */
using System.Collections.Generic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Member.Model
{
    /// <summary>
    /// 卡类型:Key是传给GetCardPolicyList的卡类型代码(CardTypeEnum的名称),Value是显示名
    /// </summary>
    public static class CardType
    {
        public static List<KeyValueModel> CardTypeSource
        {
            get
            {
                // A new list is built on every read, so a caller that edits or reorders its copy
                // leaves later reads untouched.
                return new List<KeyValueModel>
                {
                    new KeyValueModel { Key = CardTypeEnum.DEPOSIT.ToString(), Value = "储值卡".ToResourceString() },
                    new KeyValueModel { Key = CardTypeEnum.GIFT.ToString(), Value = "礼品卡".ToResourceString() },
                    new KeyValueModel { Key = CardTypeEnum.BENEFIT.ToString(), Value = "权益卡".ToResourceString() },
                    new KeyValueModel { Key = CardTypeEnum.METER.ToString(), Value = "计次卡".ToResourceString() }
                };
            }
        }
    }
}

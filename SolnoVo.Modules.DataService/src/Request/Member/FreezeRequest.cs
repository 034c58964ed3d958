/*
 * Request body that both freezes and unfreezes a member card, with a single FreezeFlag deciding
 * which. The card is named by number, chip code and media type. The property FreezeReson is
 * written under the key freezeReason, so renaming the C# property does not change the JSON.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class FreezeRequest : RequestBase
    {
        public FreezeRequest()
        {
            // FreezeFlag is a bool, so an instance built without setting it carries false, which
            // by the flag's own comment means unfreeze.
            Api = ApiName.YKSE_SOLNOVO_CARD_FREEZE;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// Pos机编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 会员卡号，由于影院物理卡券号长度未统一，如需自行判断持卡人会员卡号/抵用券卡号，并传入卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
        /// <summary>
        /// 芯片编号，需传入(在2017之前的冻结/解冻功能不可以传入芯片编号，需要传空字符串）
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }
        /// <summary>
        /// 设备类型，需传入芯片（物理卡券）"CARD",二维码券 "BARCODE"
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }
        /// <summary>
        /// 冻结原因(用于冻结记录查询)
        /// </summary>
        [JsonProperty(PropertyName = "freezeReason")]
        public string FreezeReson { get; set; }
        /// <summary>
        /// true:冻结，false:解冻
        /// </summary>
        [JsonProperty(PropertyName = "freezeFlag")]
        public bool FreezeFlag { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
    }
}

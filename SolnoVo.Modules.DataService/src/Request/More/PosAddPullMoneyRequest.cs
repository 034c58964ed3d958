/*
 * Records a withdrawal made at the POS. It carries the withdrawal serial number, the login and
 * withdrawal account with its password, the device print, the cinema, the account balance and the
 * amount taken out. The class is internal to this assembly.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    internal class PosAddPullMoneyRequest:RequestBase
    {
        public PosAddPullMoneyRequest()
        {
            // TotalMoney and PullMoney are decimals, so they serialize as exact JSON numbers and
            // hold 0 when not assigned; no check in this class ties PullMoney to TotalMoney.
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_POSADDPULLMONEY;
        }

        /// <summary>
        /// 提款流水号
        /// </summary>
        [JsonProperty(PropertyName = "pullNo")]
        public string PullNo { get; set; }

        /// <summary>
        /// 登录账号ID
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string LoginId { get; set; }

        /// <summary>
        /// 提款账号
        /// </summary>
        [JsonProperty(PropertyName = "pullAccount")]
        public string PullAccount { get; set; }

        /// <summary>
        /// 提款密码
        /// </summary>
        [JsonProperty(PropertyName = "pullPassword")]
        public string PullPassword { get; set; }

        /// <summary>
        /// VP认证
        /// </summary>
        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 账户结余
        /// </summary>
        [JsonProperty(PropertyName = "totalMoney")]
        public decimal TotalMoney { get; set; }

        /// <summary>
        /// 提款金额
        /// </summary>
        [JsonProperty(PropertyName = "pullMoney")]
        public decimal PullMoney { get; set; }

    }
}

/*
 * One pull-money record: a decimal amount, an employee name and the pull time, bound from JSON by
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Response.More
{

    class GetPullMoneyListResponse
    {
        /// <summary>
        /// 交班钱数
        /// </summary>
        [JsonProperty(PropertyName = "pullAmount")]
        public decimal PullAmount { get; set; }

        /// <summary>
        /// 交班人
        /// </summary>
        [JsonProperty(PropertyName = "pullEmpName")]
        public string PullEmpName { get; set; }

        /// <summary>
        /// 提钱时间
        /// </summary>
        [JsonProperty(PropertyName = "pullTime")]
        public DateTime PullTime { get; set; }
    }
}

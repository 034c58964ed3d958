/*
 * Submits a blind settlement at shift handover. ShiftNo names the shift, and Remarks and
 * DevicePrint travel with it. UseItems lists the items written off; each is a nested ShiftBlind
 * with category, type code and name, count and extension data. The whole object graph serializes
 * into one JSON body, with useItems as an array.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.More
{
    internal class SaveShiftBlindSettlementRequest:RequestBase
    {
        /// <summary>
        /// UseItems starts null, so a caller must assign a List&lt;ShiftBlind&gt; before adding
        /// entries; an assigned empty list is written as an empty array.
        /// </summary>
        public SaveShiftBlindSettlementRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_BLINDSHIFTSETTLEMENT;
        }

        /// <summary>
        /// 交接班流水号
        /// </summary>
        [JsonProperty(PropertyName = "shiftNo")]
        public string ShiftNo { get; set; }

        
        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty(PropertyName = "remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// 顶权码,验收无
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// VP认证
        /// </summary>
        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }

        /// <summary>
        /// 核销列表
        /// </summary>
        [JsonProperty(PropertyName = "useItems")]
        public List<ShiftBlind> UseItems { get; set; }

        /// <summary>
        /// ReturnCount is a string rather than a number, so a count of 3 is written in quotes as
        /// "3"; Extension is likewise free text.
        /// </summary>
        public class ShiftBlind
        {
            /// <summary>
            /// 物品大类code
            /// </summary>
            [JsonProperty(PropertyName = "itemCategoryCode")]
            public string ItemCategoryCode { get; set; }

            /// <summary>
            /// 物品类型编码
            /// </summary>
            [JsonProperty(PropertyName = "itemTypeCode")]
            public string ItemTypeCode { get; set; }

            /// <summary>
            /// 物品类型名称
            /// </summary>
            [JsonProperty(PropertyName = "itemTypeName")]
            public string ItemTypeName { get; set; }

            /// <summary>
            /// 核销数量
            /// </summary>
            [JsonProperty(PropertyName = "returnCount")]
            public string ReturnCount { get; set; }

            /// <summary>
            /// 扩展信息
            /// </summary>
            [JsonProperty(PropertyName = "extension")]
            public string Extension { get; set; }
        }

    }
}

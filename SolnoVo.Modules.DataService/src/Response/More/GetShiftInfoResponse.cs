/*
 * Shift details read from the service: the shift number and three lists, for funds, physical
 * coupons and goods, all built from the same ShiftUseInfo row type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.More
{
    class GetShiftInfoResponse
    {
        [JsonProperty(PropertyName = "shiftNo")]
        public string ShiftNo { get; set; }

        [JsonProperty(PropertyName = "fundList")]
        public List<ShiftUseInfo> FundList { get; set; }

        [JsonProperty(PropertyName = "physicalCouponList")]
        public List<ShiftUseInfo> PhysicalCouponList { get; set; }

        [JsonProperty(PropertyName = "goodsList")]
        public List<ShiftUseInfo> GoodsList { get; set; }

        /// <summary>
        /// Each row gives category and type as code-name pairs plus a unit, all as strings; the
        /// three lists share this shape, so a change here affects each of them.
        /// </summary>
        public class ShiftUseInfo
        {
            [JsonProperty(PropertyName = "itemCategoryCode")]
            public string ItemCategoryCode { get; set; }
            [JsonProperty(PropertyName = "itemCategoryName")]
            public string ItemCategoryName { get; set; }
            [JsonProperty(PropertyName = "itemTypeCode")]
            public string ItemTypeCode { get; set; }
            [JsonProperty(PropertyName = "itemTypeName")]
            public string ItemTypeName { get; set; }
            [JsonProperty(PropertyName = "itemUnit")]
            public string ItemUnit { get; set; }
        }
    }
}

namespace SolnoVo.Modules.DataService.Response.Good
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// 获取商品信息集合列表响应实体
    /// </summary>
    internal class GetGoodsListResponse
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        [JsonProperty(PropertyName = "categoryId")]
        public string CategoryId { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty(PropertyName = "itemCode")]
        public string ItemCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty(PropertyName = "itemName")]
        public string ItemName { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        [JsonProperty(PropertyName = "itemQuantity")]
        public int ItemQuantity { get; set; }
        
        /// <summary>
        /// 商品类型
        /// </summary>
        [JsonProperty(PropertyName = "itemType")]
        public string ItemType { get; set; }

        /// <summary>
        /// 制作提示次数
        /// </summary>
        [JsonProperty(PropertyName = "tipsCount")]
        public int TipsCount { get; set; }

        /// <summary>
        /// 商品价格
        /// </summary>
        [JsonProperty(PropertyName = "itemPrice")]
        public decimal ItemPrice { get; set; }

        /// <summary>
        /// 商品商品规格
        /// </summary>
        [JsonProperty(PropertyName = "itemSpec")]
        public string ItemSpec { get; set; }

        /// <summary>
        /// 商品显示顺序
        /// </summary>
        [JsonProperty(PropertyName = "sortNo")]
        public int SortNo { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        [JsonProperty(PropertyName = "barCode")]
        public List<string> BarCode { get; set; }

        /// <summary>
        /// 快捷码
        /// </summary>
        [JsonProperty(PropertyName = "fastCode")]
        public string FastCode { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        [JsonProperty(PropertyName = "itemPic")]
        public string ItemPic { get; set; }

        /// <summary>
        /// 推荐套餐
        /// </summary>
        [JsonProperty(PropertyName = "recommendFlag")]
        public string RecommendFlag { get; set; }

        /// <summary>
        /// 会员可用
        /// </summary>
        [JsonProperty(PropertyName = "memberFlag")]
        public string MemberFlag { get; set; }

        /// <summary>
        /// 积分可用
        /// </summary>
        [JsonProperty(PropertyName = "integralFlag")]
        public string IntegralFlag { get; set; }

        /// <summary>
        /// 单品用量
        /// </summary>
        [JsonProperty("itemSingleQuantity")]
        public int? ItemSingleQuantity { get; set; }

        /// <summary>
        /// 物料用量
        /// </summary>
        [JsonProperty("itemMaterialQuantity")]
        public int? ItemMaterialQuantity { get; set; }

        /// <summary>
        /// 积分及支持加价用积分来源
        /// </summary>
        [JsonProperty("integralInfoList")]
        public List<IntegralInfo> IntegralInfoList { get; set; }

        /// <summary>
        /// 积分来源
        /// </summary>
        public class IntegralInfo
        {
            /// <summary>
            /// 积分值
            /// </summary>
            [JsonProperty("integral")]
            public int Integral { get; set; }

            /// <summary>
            /// 额外价格
            /// </summary>
            [JsonProperty("extraMoney")]
            public decimal ExtraMoney { get; set; }
        }
    }
}

namespace SolnoVo.Modules.DataService.Response.Good
{
    using Newtonsoft.Json;

    /// <summary>
    /// 获取商品类别信息集合列表响应实体
    /// </summary>
    internal class GetGoodsCategoryResponse
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        [JsonProperty(PropertyName = "categoryId")]
        public string CategoryId { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        [JsonProperty(PropertyName = "categoryName")]
        public string CategoryName { get; set; }

        /// <summary>
        /// 类别排序
        /// </summary>
        [JsonProperty(PropertyName = "categoryOrder")]
        public int CategoryOrder { get; set; }
    }
}

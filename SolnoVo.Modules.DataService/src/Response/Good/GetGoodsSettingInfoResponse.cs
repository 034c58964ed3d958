namespace SolnoVo.Modules.DataService.Response.Good
{
    using Newtonsoft.Json;

    /// <summary>
    /// Stock sale settings, each a string where "0" forbids and "1" allows selling with no stock.
    /// Overall, single item and material rules are separate keys, so each must be checked on its
    /// own.
    /// </summary>
    internal class GetGoodsSettingInfoResponse
    {
        /// <summary>
        /// 无库存是否允许销售 ( 0不允许 1允许） 
        /// </summary>
        [JsonProperty(PropertyName = "zeroStockCanSale")]
        public string ZeroStockCanSale { get; set; }

        /// <summary>
        /// 单品无库存是否允许销售 ( 0不允许 1允许）
        /// </summary>
        [JsonProperty(PropertyName = "zeroStockCanSaleIfSingle")]
        public string ZeroStockCanSaleIfSingle { get; set; }

        /// <summary>
        /// 物料无库存是否允许销售 ( 0不允许 1允许）
        /// </summary>
        [JsonProperty(PropertyName = "zeroStockCanSaleIfMaterial")]
        public string ZeroStockCanSaleIfMaterial { get; set; }
    }
}

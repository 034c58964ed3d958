namespace SolnoVo.Contract.Models.Good
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public enum GoodsType
    {
        /// <summary>
        /// 常规商品
        /// </summary>
        S,
        /// <summary>
        /// 商品套票
        /// </summary>
        P,
        /// <summary>
        /// 影片商品
        /// </summary>
        C
    }
}

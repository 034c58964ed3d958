namespace SolnoVo.Infrastructure.Assist
{
    /// <summary>
    /// 卖品订单取货状态
    /// </summary>
    public enum EnumOrderGoodsState
    {
        /// <summary>
        /// LOCKED is 0, so an unset state reads as not yet taken.
        /// </summary>
        LOCKED = 0,//未取货
        TAKE_GOODS_SUCCESS = 1,//已取货
    }
}

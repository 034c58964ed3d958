/*
 * Three flags on whether goods at zero stock may be sold: overall, for single quantities, and for
 * material quantities.
 */
namespace SolnoVo.Contract.Models.Good
{
    public class GoodsSettingInfoModel
    {
        public bool ZeroStockCanSale { get; set; }
        public bool ZeroStockCanSaleIfSingle { get; set; }
        public bool ZeroStockCanSaleIfMaterial { get; set; }
    }
}

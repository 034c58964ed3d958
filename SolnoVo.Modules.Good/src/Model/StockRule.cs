namespace SolnoVo.Modules.Good.Model
{
    /// <summary>
    /// Whether an item may be sold under the zero-stock setting worked out in
    /// GoodViewModel.RefleshGoods: 1 sells at any stock, 2 lets the single-item stock run out,
    /// 3 lets the material stock run out, anything else needs stock. A null part quantity means
    /// the item has no such part.
    /// </summary>
    internal static class StockRule
    {
        public static bool CanSale(int isNegativeStock, int itemQuantity, int? itemSingleQuantity, int? itemMaterialQuantity)
        {
            switch (isNegativeStock)
            {
                case 1:
                    return true;
                case 2:
                    return itemMaterialQuantity == null || itemMaterialQuantity > 0;
                case 3:
                    return itemSingleQuantity == null || itemSingleQuantity > 0;
                default:
                    return itemQuantity > 0;
            }
        }
    }
}

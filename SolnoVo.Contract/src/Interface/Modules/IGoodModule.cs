/*
 * Declares the goods module's entry points: views for selling, pickup, refund, receipt reprint and
 * sale info, returned as object, plus a refresh and a package picker.
 */
using SolnoVo.Contract.Models.Good;
using System.Collections.Generic;

namespace SolnoVo.Contract.Interface.Modules
{
    public interface IGoodModule
    {
        object GetGoodView();

        object GetPickGoodView();

        object GetRefundGoodView();

        /// <summary>
        /// 加载补打小票界面
        /// </summary>
        /// <returns></returns>
        object GetReprintReceiptView();

        object GoodSaleInfoView();

        void RefleshGoodInfo();

        object GetTicketGoodPackageView(List<TicketGoodPackageModel> ticketGoodPackageModels);

        void SetIsShowModifyTicketPriceTip(bool isShow);

        /// <summary>
        /// Returns a ShoppingGoodsInfoModel for the package with the given item code; isPointRedeem
        /// is passed through for points redemption.
        /// </summary>
        ShoppingGoodsInfoModel ShowGoodPackageInfoView(string itemCode, bool isPointRedeem);
    }
}

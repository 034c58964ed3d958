/*
 * Folds promotion results back into the ticket seats and goods cart, builds point and coupon
 * entries in PaymentList, prints tickets and cleans up after a successful payment. Point entries
 * are keyed by MerchandiseId, so repeated calls add to one entry's PointCount instead of adding
 * rows. The goods Convert methods walk a cart line unit by unit and take matching results out of
 * the list they are given, so each result is used once across calls. New point entries copy
 * AccountId, MemberCardNo and Token from this view model, and PrintTicket stores its outcome in
 * printResult.
 */
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    using Infrastructure.Controls;
    using Infrastructure.Helper;
    using Infrastructure.LantatoViewModel;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contract.CustomException;
    using Contract.Interface.DataService;
    using Contract.Interface.LogService;
    using Contract.Interface.Modules;
    using Contract.Interface.PrinterService;
    using Contract.Models.Good;
    using Contract.Models.Member;
    using Contract.Models.Pay;
    using Contract.Models.Ticket;
    using System.Windows;
    using System.Windows.Threading;
    using View;
    using System.Collections.ObjectModel;

    /// <summary>
    /// 支付VM
    /// </summary>
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        #region 方法

        #region 方法抽取

        /// <summary>
        /// 添加商品积分支付方式
        /// </summary>
        /// <param name="x"></param>
        private void AddPointPaymentWayModel(GoodShoppingCartModel x)
        {
            // Goods with a blank MerchandiseId are not redeemed with points, so no payment entry
            // is created or changed for them.
            if (!string.IsNullOrWhiteSpace(x.MerchandiseId))
            {
                // For point entries, PayCode holds the MerchandiseId, so this lookup keeps at most
                // one point entry per merchandise.
                var pointPaymentWay =
                    PaymentList.FirstOrDefault(
                        y =>
                            y.PaymentMethodCode == PaymentWayCode.Point.ToString() &&
                            y.PayCode == x.MerchandiseId);
                if (pointPaymentWay != null)
                {
                    // Points are per unit, so the line quantity multiplies them: an entry at 200
                    // plus a good with PonitNum 50 and ItemQuantity 3 becomes 200 + 150 = 350.
                    pointPaymentWay.PointCount = pointPaymentWay.PointCount + x.PonitNum * x.ItemQuantity;
                }
                else
                {
                    // PayAmount stays 0 because the payment is carried by PointCount. The member
                    // fields are copied from the view model as they stand at this call.
                    PaymentList.Add(new PaymentWayModel
                    {
                        PaymentMethodName = ResourceHelper.ToResourceString("积分"),
                        PayAmount = 0,
                        PaymentMethodCode = PaymentWayCode.Point.ToString(),
                        PayCode = x.MerchandiseId,
                        PointCount = x.PonitNum * x.ItemQuantity,
                        AccountId = AccountId,
                        MemberCardNo = MemberCardNo,
                        Token = Token
                    });
                }
            }
        }

        /// <summary>
        /// 添加电影积分支付方式
        /// </summary>
        /// <param name="x"></param>
        private void AddPointPaymentWayModel(ShoppingCartSeatModel x)
        {
            // Assumes SelectedTicketTypePriceModel is set, because it is dereferenced with no null
            // check. ConvertPoint for tickets is what fills its MerchandiseId and PonitNum.
            if (!string.IsNullOrWhiteSpace(x.SelectedTicketTypePriceModel.MerchandiseId))
            {
                var ticketPointPaymentWay =
                    PaymentList.FirstOrDefault(
                        y =>
                            y.PaymentMethodCode == PaymentWayCode.Point.ToString() &&
                            y.PayCode == x.SelectedTicketTypePriceModel.MerchandiseId);
                if (ticketPointPaymentWay != null)
                {
                    // A seat is one unit, so there is no quantity factor. Two seats with PonitNum
                    // 100 under the same MerchandiseId give one entry of 200.
                    ticketPointPaymentWay.PointCount = ticketPointPaymentWay.PointCount + x.SelectedTicketTypePriceModel.PonitNum;
                }
                else
                {
                    PaymentList.Add(new PaymentWayModel
                    {
                        PaymentMethodName = ResourceHelper.ToResourceString("积分"),
                        PayAmount = 0,
                        PaymentMethodCode = PaymentWayCode.Point.ToString(),
                        PayCode = x.SelectedTicketTypePriceModel.MerchandiseId,
                        PointCount = x.SelectedTicketTypePriceModel.PonitNum,
                        AccountId = AccountId,
                        MemberCardNo = MemberCardNo,
                        Token = Token
                    });
                }
            }
        }

        /// <summary>
        /// 打印小票
        /// </summary>
        /// <param name="printCode"></param>
        private void PrintTicket(string printCode)
        {
            // The order is fetched again by its take number, and the whole order goes to the
            // printer, which reports back which tickets it printed.
            TicketOrderInfo ticketOrderInfo = Container.GetExportedValue<IDataService>()
                                       .GetOrderInfoByTakeNo(printCode);
            // A new printer object is requested for each print call.
            ITicketPrinter printer =
            Container.GetExportedValue<IPrinterService>().CreateTicketPrinter();
            List<TicketInfo> printedTickets;
            // The result is kept in printResult. Tickets that printed come back through
            // printedTickets.
            printResult = printer.PrintTickets(ticketOrderInfo, out printedTickets);
            // Only printed tickets have their print count recorded. Each call sends a fresh GUID in
            // "N" format, which is 32 hex digits with no dashes.
            if (printedTickets.Count > 0)
            {
                // Printing has already finished at this point, so a failure to record the print
                // count is only reported and does not affect printResult.
                try
                {
                    Container.GetExportedValue<IDataService>()
                             .AddTicketPrintCount(printedTickets.Select(y => y.TicketNo).ToList(),
                                                  Guid.NewGuid().ToString("N"));
                }
                catch (ApiException ex)
                {
                    // Errors returned by the API are shown to the user but are not written to the
                    // error log.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    // Any other failure is shown and also written to the system error log.
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>()
                             .WriteSystemErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// 支付成功画面出来后需要操作的业务逻辑
        /// </summary>
        private void AfterPaySucessOperation()
        {
            // All cleanup steps share one try block. An exception at any step skips every step
            // after it, including the navigation back.
            try
            {
                // The shopping cart is cleared on every successful payment, before the checks for
                // order type.
                Container.GetExportedValue<IPayModule>()
                         .ClearShoppingCart();
                // Seat data is reset and the schedule view restored only when a ticket order was
                // submitted.
                if (SubmitTicketsOrderModel != null)
                {
                    Container.GetExportedValue<ITicketModule>()
                             .ClearSeatData();
                    Container.GetExportedValue<ITicketModule>()
                             .SwitchScheduleView();
                }
                // Stock is updated and the goods view refreshed only for a goods order in Sale
                // mode. Other modes leave stock unchanged.
                if (SubmitGoodsOrderModel != null &&
                    this.SaleGoodMode == SaleGoodMode.Sale)
                {
                    //更新库存
                    Container.GetExportedValue<IDataService>()
                             .UpdateItemCount(SubmitGoodsOrderModel);
                    //刷新商品信息
                    Container.GetExportedValue<IGoodModule>()
                             .RefleshGoodInfo();
                }
                // Navigation back runs last, so it happens only after all the cleanup steps have
                // succeeded.
                BackCommand.Execute(null);
            }
            catch (Exception ex)
            {
                // The failure is shown to the user and logged, and the payment screen stays open
                // because BackCommand was not reached.
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>()
                         .WriteSystemErrorLog(ex);
            }
        }

        #region 电影
        /// <summary>
        /// 转换促销应用结果
        /// </summary>
        /// <param name="ticketShoppingCartModel"></param>
        /// <param name="x"></param>
        private void Convert(TicketShoppingCartModel ticketShoppingCartModel, PromoCalculateModel.TicketPrivilege x)
        {
            //查找坐位
            var seat =
                ticketShoppingCartModel.ShoppingCartSeatModels.FirstOrDefault(
                    y => y.SeatCode == x.SeatCode);
            // A result whose SeatCode matches no seat in the cart is ignored without any error.
            if (seat != null)
            {
                // A regular promotion result replaces any card or coupon discount on the seat.
                // IsMarketing becomes true only when the result carries a non-blank ActivityCode,
                // and RealPrice takes the remaining price.
                seat.SelectedTicketTypePriceModel.CardPrivilege = false;
                seat.SelectedTicketTypePriceModel.CouponPromo = false;
                seat.SelectedTicketTypePriceModel.IsMarketing = !string.IsNullOrWhiteSpace(x.ActivityCode);
                seat.SelectedTicketTypePriceModel.ActivityCode = x.ActivityCode;
                seat.SelectedTicketTypePriceModel.ActivityName = x.ActivityName;
                seat.SelectedTicketTypePriceModel.RealPrice = x.RemainPrice;
            }
        }

        /// <summary>
        /// 转换券促销的结果
        /// </summary>
        /// <param name="ticketShoppingCartModel"></param>
        /// <param name="x"></param>
        private void Convert(TicketShoppingCartModel ticketShoppingCartModel, PromoCalculateModel.TicketPromotionInfo x)
        {
            var seat =
                ticketShoppingCartModel.ShoppingCartSeatModels.FirstOrDefault(
                    y => y.SeatCode == x.SeatCode);
            // A coupon result takes its card and coupon flags from the server and blanks the
            // activity fields. A seat therefore shows either a coupon discount or a marketing
            // activity, not both.
            if (seat != null)
            {
                //修改value
                seat.SelectedTicketTypePriceModel.CardPrivilege = x.CardPrivilege;
                seat.SelectedTicketTypePriceModel.CouponPromo = x.CouponPromo;
                seat.SelectedTicketTypePriceModel.IsMarketing = false;
                seat.SelectedTicketTypePriceModel.ActivityName = "";
                seat.SelectedTicketTypePriceModel.ActivityCode = "";
                // The seat's payable price becomes the ticket price left after the coupon.
                seat.SelectedTicketTypePriceModel.RealPrice = x.RemainTicketPrice;
            }
        }

        /// <summary>
        /// 转换积分促销的返回结果
        /// </summary>
        /// <param name="ticketShoppingCartModel"></param>
        /// <param name="x"></param>
        private void ConvertPoint(TicketShoppingCartModel ticketShoppingCartModel, PromoCalculateModel.TicketPrivilege x)
        {
            //查找座位
            var seat =
                ticketShoppingCartModel.ShoppingCartSeatModels.FirstOrDefault(
                    y => y.SeatCode == x.SeatCode);
            // A seat with no match in the cart is skipped, the same as in the other Convert
            // methods.
            if (seat != null)
            {
                // A points redemption clears every other discount flag and activity field, so the
                // seat is marked only as paid with member points.
                seat.SelectedTicketTypePriceModel.CardPrivilege = false;
                seat.SelectedTicketTypePriceModel.CouponPromo = false;
                seat.SelectedTicketTypePriceModel.IsMarketing = false;
                seat.SelectedTicketTypePriceModel.ActivityName = "";
                seat.SelectedTicketTypePriceModel.ActivityCode = "";
                seat.SelectedTicketTypePriceModel.IsMemberPoint = true;
                // PonitNum and MerchandiseId are the fields that
                // AddPointPaymentWayModel(ShoppingCartSeatModel) reads to build or grow the point
                // payment entry.
                seat.SelectedTicketTypePriceModel.PonitNum = x.PonitNum;
                seat.SelectedTicketTypePriceModel.MerchandiseId = x.MerchandiseId;
                seat.SelectedTicketTypePriceModel.RealPrice = x.RemainPrice;
            }
        }

        #endregion
        #region 商品

        /// <summary>
        /// 转换商品促销的结果
        /// </summary>
        /// <param name="goodShoppingCartModels"></param>
        /// <param name="goodsPrivileges"></param>
        /// <param name="x"></param>
        private void Convert(ObservableCollection<GoodShoppingCartModel> goodShoppingCartModels,
            List<PromoCalculateModel.GoodsPrivilege> goodsPrivileges, GoodShoppingCartModel x)
        {
            //查找对应的促销对象
            PromoCalculateModel.GoodsPrivilege goodsPrivilege;
            //查找对应的消费商品
            GoodShoppingCartModel good;
            // Runs once per unit of the cart line, and each pass uses at most one promotion
            // result. If the results run out, the remaining units add nothing to the target
            // collection.
            for (int j = 0; j < x.ItemQuantity; j++)
            {
                // A result matches when its item code is the same and its per-unit original price
                // equals the line's: GoodsOriginalPrice 30 with ItemCount 3 gives 10, which
                // matches OriginalPrice 10. An ItemCount of 0 would throw a DivideByZeroException
                // on the decimal division.
                goodsPrivilege = goodsPrivileges.FirstOrDefault(y => y.ItemCode == x.ItemCode &&
                                                                     y.GoodsOriginalPrice/(decimal) y.ItemCount ==
                                                                     x.OriginalPrice);
                if (goodsPrivilege != null)
                {
                    // Looks for a target line with the same item, original price, package list and
                    // discounted price, so units that end up at the same price are grouped on one
                    // line.
                    good = goodShoppingCartModels.FirstOrDefault(

                        y =>
                            y.ItemCode == x.ItemCode && y.OriginalPrice == x.OriginalPrice &&
                            y.GoodPackageInfoList == x.GoodPackageInfoList && y.RealPrice == goodsPrivilege.RemainPrice
                            );
                    if (good != null)
                    {
                        // When a matching line exists, it grows by one unit for this pass.
                        good.ItemQuantity = good.ItemQuantity + 1;
                    }
                    else
                    {
                        // A new line takes its price, activity and card flag from the result and
                        // its descriptive fields from the source line. Its starting quantity is
                        // the result's ItemCount.
                        goodShoppingCartModels.Add(new GoodShoppingCartModel
                        {
                            CategoryId = x.CategoryId,
                            ActivityCode = goodsPrivilege.ActivityCode,
                            ActivityName = goodsPrivilege.ActivityName,
                            CardPrivilege = goodsPrivilege.CardPrivilege,
                            DisplayPromoName = x.DisplayPromoName,
                            GoodPackageInfoList = x.GoodPackageInfoList,
                            IsMarketing =
                                !string.IsNullOrWhiteSpace(goodsPrivilege.ActivityCode),
                            ItemCode = goodsPrivilege.ItemCode,
                            ItemName = x.ItemName,
                            ItemPrice = x.ItemPrice,
                            RealPrice = goodsPrivilege.RemainPrice,
                            MemberFlag = x.MemberFlag,
                            ItemQuantity = goodsPrivilege.ItemCount,
                            ItemType = x.ItemType
                        });
                    }
                    // The used result is removed from the caller's list, so later passes and later
                    // cart lines cannot match it again. For example, a quantity of 2 with results
                    // at 8 and 10 produces one line at 8 and one at 10.
                    goodsPrivileges.Remove(goodsPrivilege);
                }
            }
        }

        /// <summary>
        /// 转换商品券促销的结果
        /// </summary>
        /// <param name="goodShoppingCartModels"></param>
        /// <param name="itemPromotionInfos"></param>
        /// <param name="x"></param>
        private void Convert(ObservableCollection<GoodShoppingCartModel> goodShoppingCartModels,
            List<PromoCalculateModel.ItemPromotionInfo> itemPromotionInfos, GoodShoppingCartModel x)
        {
            //查找对应的促销对象
            PromoCalculateModel.ItemPromotionInfo itemPromotionInfo;
            //查找对应的消费商品
            GoodShoppingCartModel good;
            for (int j = 0; j < x.ItemQuantity; j++)
            {
                // Uses the same per-unit price match as the promotion version, but against coupon
                // results.
                itemPromotionInfo = itemPromotionInfos.FirstOrDefault(y => y.ItemCode == x.ItemCode &&
                                                               y.GoodsOriginalPrice / (decimal)y.ItemCount ==
                                                               x.OriginalPrice);
                if (itemPromotionInfo != null)
                {
                    // Lines are grouped by the remaining price after the coupon, RemainGoodsPrice.
                    good = goodShoppingCartModels.FirstOrDefault(
                        y =>
                            y.ItemCode == x.ItemCode && y.OriginalPrice == x.OriginalPrice &&
                            y.GoodPackageInfoList == x.GoodPackageInfoList && y.RealPrice == itemPromotionInfo.RemainGoodsPrice
                            );
                    if (good != null)
                    {
                        good.ItemQuantity = good.ItemQuantity + 1;
                    }
                    else
                    {
                        // Coupon lines are never marked as marketing and leave ActivityCode and
                        // ActivityName unset.
                        goodShoppingCartModels.Add(new GoodShoppingCartModel
                        {
                            CategoryId = x.CategoryId,
                            CardPrivilege = itemPromotionInfo.CardPrivilege,
                            DisplayPromoName = x.DisplayPromoName,
                            GoodPackageInfoList = x.GoodPackageInfoList,
                            IsMarketing =
                                false,
                            ItemCode = itemPromotionInfo.ItemCode,
                            ItemName = x.ItemName,
                            ItemPrice = x.ItemPrice,
                            RealPrice = itemPromotionInfo.RemainGoodsPrice,
                            MemberFlag = x.MemberFlag,
                            ItemQuantity = itemPromotionInfo.ItemCount,
                            ItemType = x.ItemType
                        });
                    }
                    // The consumed coupon result is removed so that each unit uses a different
                    // one.
                    itemPromotionInfos.Remove(itemPromotionInfo);
                }
            }
        }

        /// <summary>
        /// 转换商品积分促销的结果
        /// </summary>
        /// <param name="goodShoppingCartModels"></param>
        /// <param name="goodsPrivileges"></param>
        /// <param name="x"></param>
        private void ConvertPoint(ObservableCollection<GoodShoppingCartModel> goodShoppingCartModels,
            List<PromoCalculateModel.GoodsPrivilege> goodsPrivileges, GoodShoppingCartModel x)
        {
            //查找对应的促销对象
            PromoCalculateModel.GoodsPrivilege goodsPrivilege;
            //查找对应的消费商品
            GoodShoppingCartModel good;
            for (int j = 0; j < x.ItemQuantity; j++)
            {
                // Matches a points result the same way, by item code and per-unit original price.
                goodsPrivilege = goodsPrivileges.FirstOrDefault(y => y.ItemCode == x.ItemCode &&
                                                                     y.GoodsOriginalPrice / (decimal)y.ItemCount ==
                                                                     x.OriginalPrice);
                if (goodsPrivilege != null)
                {
                    // MerchandiseId is also compared here, so units redeemed for different point
                    // merchandise stay on separate lines even when their prices are equal.
                    good = goodShoppingCartModels.FirstOrDefault(
                        y =>
                            y.ItemCode == x.ItemCode && y.OriginalPrice == x.OriginalPrice &&
                            y.GoodPackageInfoList == x.GoodPackageInfoList &&
                            y.RealPrice == goodsPrivilege.RemainPrice && y.MerchandiseId == goodsPrivilege.MerchandiseId);
                    if (good != null)
                    {
                        good.ItemQuantity = good.ItemQuantity + 1;
                    }
                    else
                    {
                        // Points lines clear the activity and card fields. IsMemberPoint is true
                        // only when the result names a merchandise, and
                        // AddPointPaymentWayModel(GoodShoppingCartModel) later multiplies PonitNum
                        // by this line's ItemQuantity.
                        goodShoppingCartModels.Add(new GoodShoppingCartModel
                        {
                            CategoryId = x.CategoryId,
                            ActivityCode = "",
                            ActivityName = "",
                            CardPrivilege = false,
                            DisplayPromoName = x.DisplayPromoName,
                            GoodPackageInfoList = x.GoodPackageInfoList,
                            IsMarketing =
                                false,
                            ItemCode = goodsPrivilege.ItemCode,
                            ItemName = x.ItemName,
                            ItemPrice = x.ItemPrice,
                            RealPrice = goodsPrivilege.RemainPrice,
                            MemberFlag = x.MemberFlag,
                            ItemQuantity = goodsPrivilege.ItemCount,
                            ItemType = x.ItemType,
                            IsMemberPoint = !string.IsNullOrWhiteSpace(goodsPrivilege.MerchandiseId),
                            MerchandiseId = goodsPrivilege.MerchandiseId,
                            PonitNum = goodsPrivilege.PonitNum
                        });
                    }
                    // Removing the used result stops the same points redemption from being applied
                    // to two units.
                    goodsPrivileges.Remove(goodsPrivilege);
                }
            }
        }

        #endregion
        #endregion

        #region 优惠券

        /// <summary>
        /// 添加优惠券信息到优惠券支付方式
        /// </summary>
        /// <param name="promoCouponInfo"></param>
        private void AddCouponPayment(PromoCalculateModel.PromoCouponInfo promoCouponInfo)
        {
            // A coupon entry pays the coupon's RealPrice, and its PayCode is the template code.
            // Member account fields are not set on it.
            PaymentWayModel paymentWayModel =
                        new PaymentWayModel
                        {
                            PaymentMethodCode = PaymentWayCode.Coupon.ToString(),
                            PaymentMethodName = ResourceHelper.ToResourceString("第三方券"),
                            PayAmount = promoCouponInfo.RealPrice,
                            PayCode = promoCouponInfo.TemplateCode
                        };
            // There is no check for duplicates, so two calls with the same template add two
            // entries.
            PaymentList.Add(paymentWayModel);
        }

        /// <summary>
        /// 是否为优惠券支付方式
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private static bool IsCouponPayment(PaymentWayModel y)
        {
            // Only the method code is checked, so any coupon entry matches, whatever its PayCode.
            return y.PaymentMethodCode == PaymentWayCode.Coupon.ToString();
        }

        /// <summary>
        /// 是否为相同的支付方式
        /// </summary>
        /// <param name="paymentWayModel"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        private static bool IsSamePaymentMethod(PaymentWayModel paymentWayModel, PaymentWayModel x)
        {
            // PayCode is ignored here, so two point entries for different merchandise count as the
            // same method.
            return x.PaymentMethodCode == paymentWayModel.PaymentMethodCode;
        }

        /// <summary>
        /// 优惠券不存在时添加到列表
        /// </summary>
        /// <param name="tmpCoupon"></param>
        /// <param name="y"></param>
        private void AddCouponIfNotExists(ObservableCollection<PromoCouponInfoObservableModel> tmpCoupon,
            PromoCalculateModel.PromoCouponInfo y)
        {
            // Coupons are removed as duplicates by CouponCode. Entries with no PromoCouponInfo are
            // skipped in the check, and the list is copied before it is searched.
            if (!tmpCoupon.ToList().Exists(x => x.PromoCouponInfo != null && x.PromoCouponInfo.CouponCode == y.CouponCode))
            {
                // New coupons are added unchecked, so nothing is selected until the user picks
                // them.
                tmpCoupon.Add(new PromoCouponInfoObservableModel
                {
                    IsChecked = false,
                    PromoCouponInfo = y
                });
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Each call creates a new dialog and a new view model around the given card info.
        /// </summary>
        private void ShowMemberCardInfoView(CardInfoModel cardInfoModel)
        {
            //创建新实例
            MemberCardInfoView view =
                new MemberCardInfoView
                    {
                        DataContext =
                            new MemberCardInfoViewModel
                                {
                                    CardInfoModel
                                        =
                                        cardInfoModel
                                }
                    };
            view.ShowStandardDialog();
        }

        /// <summary>
        /// Only the first account is shown. The list must hold at least one element, because an
        /// empty list throws ArgumentOutOfRangeException at memberAccounts[0].
        /// </summary>
        public void ShowMemberCardInfoView(List<MemberAccountModel> memberAccounts)
        {
            // Copies four fields from the first account into a new CardInfoModel. No other account
            // data reaches the dialog.
            MemberCardInfoView view =
                new MemberCardInfoView
                {
                    DataContext =
                        new MemberCardInfoViewModel
                        {
                            CardInfoModel =
                                new CardInfoModel()
                                {
                                    AccountId = memberAccounts[0].AccountId,
                                    Name = memberAccounts[0].UserName,
                                    MemberPoints = memberAccounts[0].MemberPoints,
                                    Mobile = memberAccounts[0].Mobile

                                }
                        }
                };
            view.ShowStandardDialog();
        }
    }
}

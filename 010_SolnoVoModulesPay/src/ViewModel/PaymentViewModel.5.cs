using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Infrastructure.PubSubEvent;
using SolnoVo.Contract.Models;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using static SolnoVo.Contract.Global;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 下单
        /// </summary>
        public bool SubmitOrder(List<PaymentWayModel> paymentWayModels, PromoCalculateModel promoCalculateModel)
        {
            string accountId = string.Empty;
            var memberCardNo = string.Empty;
            if (_cardInfoModel != null)
            {
                accountId = _cardInfoModel.AccountId;
                memberCardNo = _cardInfoModel.CardNo;
            }
            else if (_memberAccountModel != null)
            {
                accountId = _memberAccountModel.AccountId;
            }

            var paymentList = new List<PaymentWayModel>();

            // Each row chosen on screen becomes a payment entry, with OrderAmount set to the
            // entered money and ReturnAmount to zero.
            PaymentWayObservableModels.ToList().ForEach(
                p =>
                    paymentList.Add(new PaymentWayModel
                    {
                        PaymentMethodCode = p.PayWay.ToString(),
                        PayAmount = p.PayMoney,
                        PaymentMethodName = p.PayWayName,
                        OrderAmount = p.PayMoney,
                        ReturnAmount = 0,
                        ChannelModel = p.PayPlatform,
                        SubPayWay = p.SubPayWay,
                        ModularCode = p.ModularCode
                    }));

            // Only the first entry of paymentWayModels decides which branch runs; later entries
            // are added only by the branches that copy the whole list.
            if (paymentWayModels != null && paymentWayModels.Count > 0)
            {
                var paymentWayModel = paymentWayModels.First();
                //这儿特殊处理 321支付，付款购物
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode._321Pay.ToString())
                {
                    //清掉所有支付
                    paymentList.ToList().ForEach(p => p.PayAmount = 0);

                    paymentWayModels.ForEach(
                        p => paymentList.Add(new PaymentWayModel
                        {
                            PaymentMethodCode = p.PaymentMethodCode,
                            PayAmount = p.PayAmount,
                            PaymentMethodName = p.PaymentMethodName,
                            OrderAmount = p.PayAmount,
                            ReturnAmount = 0,
                            ChannelModel = p.ChannelModel,
                            SubPayWay = p.SubPayWay,
                            ModularCode = p.ModularCode
                        }));
                }
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.FriendPay.ToString())
                {
                    //清掉所有支付
                    paymentList.ToList().ForEach(p => p.PayAmount = 0);

                    paymentWayModels.ForEach(
                        p => paymentList.Add(new PaymentWayModel
                        {
                            PaymentMethodCode = p.PaymentMethodCode,
                            PayAmount = p.PayAmount,
                            PaymentMethodName = p.PaymentMethodName,
                            OrderAmount = p.PayAmount,
                            ReturnAmount = 0,
                            ChannelModel = p.ChannelModel,
                            SubPayWay = p.SubPayWay,
                            ModularCode = p.ModularCode
                        }));
                }
                else
                {
                    // If the first passed-in method is already on screen, only the first entry's
                    // amount is added to that row. For example, 30 on screen plus 20 passed in
                    // gives 50, and the other passed-in entries are not added.
                    var payment =
                        paymentList.FirstOrDefault(
                            p => p.PaymentMethodCode == paymentWayModel.PaymentMethodCode);
                    if (payment != null)
                    {
                        payment.PayAmount = payment.PayAmount + paymentWayModel.PayAmount;
                    }
                    else
                    {
                        // This branch also copies BankCardNumber, which the two branches above
                        // leave out.
                        paymentWayModels.ForEach(
                            p => paymentList.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = p.PaymentMethodCode,
                                PayAmount = p.PayAmount,
                                PaymentMethodName = p.PaymentMethodName,
                                OrderAmount = p.PayAmount,
                                ReturnAmount = 0,
                                ChannelModel = p.ChannelModel,
                                BankCardNumber = p.BankCardNumber,
                                SubPayWay = p.SubPayWay,
                                ModularCode = p.ModularCode
                            }));
                    }
                }
            }
            // Only the first Ticket or TicketForMovie row receives the Token.
            var payment2 =
                               paymentList.FirstOrDefault(
                                   p => p.PaymentMethodCode == PaymentWayCode.Ticket.ToString() || p.PaymentMethodCode == PaymentWayCode.TicketForMovie.ToString());
            if (payment2 != null)
            {
                payment2.Token = Token;
            }
            if (OldPaymentWayList != null)
            {
                // OutId is the key sent with the order submission; it is kept only when the new
                // payment list matches the previous attempt entry for entry, so resubmitting the
                // same payments reuses the same key.
                if (OldPaymentWayList.Count != paymentList.Count)
                {
                    // A different number of payment rows means the payment set changed, so a new
                    // OutId is generated.
                    OutId = Guid.NewGuid().ToString("N");
                }
                else
                {
                    paymentList.ForEach(p =>
                    {
                        // Any payment whose method code and amount are not both found in the
                        // previous list forces a new OutId. Only the presence of each new entry is
                        // checked, so a code repeated in the new list still counts as matching.
                        if (OldPaymentWayList.Count(q => q.PaymentMethodCode == p.PaymentMethodCode && q.PayAmount == p.PayAmount) <= 0)
                        {
                            OutId = Guid.NewGuid().ToString("N");
                        }
                    });
                }
            }


            // The list is recorded before cash and deduction-fee rows are removed below, so the
            // next comparison sees the same unfiltered shape.
            OldPaymentWayList = paymentList;

            // Only the first Cash row is removed, and this happens after OldPaymentWayList is
            // recorded, so cash still counts toward OutId reuse but is not submitted.
            var temp = paymentList.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.Cash.ToString());
            if (temp != null)
            {
                paymentList.Remove(temp);
            }

            if (DisplayGoodShoppingCartModelList != null && DisplayGoodShoppingCartModelList.Count > 0)
            {
                // BarcodeValues is rebuilt from scratch on each submission, so a retry never piles
                // up duplicate VIP or coupon barcodes.
                DisplayGoodShoppingCartModelList.ToList().ForEach(
                    p =>
                    {
                        p.BarcodeValues = new ObservableCollection<DiscountBarcode>();
                        if (!string.IsNullOrEmpty(p.SelectVipNo))
                        {
                            p.BarcodeValues.Add(new DiscountBarcode
                            {
                                Barcode = p.SelectVipNo,
                                BarcodeType = (int)DiscountScannerCodeEnum.VipCard
                            });
                        }
                        if (!string.IsNullOrEmpty(p.SelectCouponNo))
                        {
                            p.BarcodeValues.Add(new DiscountBarcode
                            {
                                Barcode = p.SelectCouponNo,
                                BarcodeType = (int)DiscountScannerCodeEnum.Coupon
                            });
                        }
                    });
            }

            if (TicketShoppingCartModels != null && TicketShoppingCartModels.Count > 0)
            {
                // Only the seats of the first ticket cart get barcodes, even though every cart's
                // seats are submitted below.
                TicketShoppingCartModels.First().ShoppingCartSeatModels.ToList().ForEach(
                    p =>
                    {
                        p.BarcodeValues = new ObservableCollection<DiscountBarcode>();
                        if (!string.IsNullOrEmpty(p.SelectVipNo))
                        {
                            p.BarcodeValues.Add(new DiscountBarcode
                            {
                                Barcode = p.SelectVipNo,
                                BarcodeType = (int)DiscountScannerCodeEnum.VipCard
                            });
                        }
                        if (!string.IsNullOrEmpty(p.SelectCouponNo))
                        {
                            p.BarcodeValues.Add(new DiscountBarcode
                            {
                                Barcode = p.SelectCouponNo,
                                BarcodeType = (int)DiscountScannerCodeEnum.Coupon
                            });
                        }
                    });
            }

            // Deduction-fee rows are not submitted as payments.
            if (paymentList.Exists(p => p.PaymentMethodCode == PaymentWayCode.DeductionFee.ToString()))
            {
                paymentList.RemoveAll(p => p.PaymentMethodCode == PaymentWayCode.DeductionFee.ToString());
            }

            SubmitGoodsOrderModel submitGoodsOrderModel = null;
            SubmitTicketsOrderModel submitTicketsOrderModel = null;
            OrderResultModel orderResult = null;
            if (DisplayGoodShoppingCartModelList != null && DisplayGoodShoppingCartModelList.Count > 0)
            {
                submitGoodsOrderModel = new SubmitGoodsOrderModel();
                submitGoodsOrderModel.OrderType = SaleGoodMode;
                // The goods order amount is sent as zero; prices go in through each item's
                // UnitPrice.
                submitGoodsOrderModel.OrderAmount = 0;
                submitGoodsOrderModel.GoodsList =
                    DisplayGoodShoppingCartModelList.Select(
                        p => new SubmitGoodsOrderModel.Good
                        {
                            GoodsId = p.SkuId,
                            Qty = p.Qty,
                            UnitPrice = p.Price,
                            IsGift = p.Price == 0 ? true : false,
                            GoodsName = p.SkuName,
                            GoodsCode = p.SkuCode,
                            StandardCode = p.StandardCode,
                            SeatCode = p.SeatCode,
                            BatchCode = p.BatchCode,
                            EnoughReduceId = p.ActivityCode,
                            SeatPrice = p.Price,
                            HasPrint = p.HasPrint,
                            MarketingId = p.MarketingId,
                            Orderdetailid = p.Orderdetailid
                        }).ToList();
            }
            if (TicketShoppingCartModels != null && TicketShoppingCartModels.Count > 0)
            {
                submitTicketsOrderModel = new SubmitTicketsOrderModel();
                submitTicketsOrderModel.ScheduleList =
                    TicketShoppingCartModels.Select(
                        p => new SubmitTicketsOrderModel.Schedule
                        {
                            SeatIdList =
                                p.ShoppingCartSeatModels.Select(
                                    q => new SubmitTicketsOrderModel.Schedule.Seat
                                    {
                                        IsSubsidy = false,
                                        SeatId = q.SeatId,
                                        HallSeatUniqueId = q.HallSeatUniqueId,
                                        Qty = q.Qty,
                                        Price = q.Price,
                                        RowNum = q.RowNum,
                                        ColumnNum = q.ColumnNum,
                                        NowPrice = q.Price,
                                        PriceFormulaId = q.PriceFormulaId,
                                        TicketCode = q.Ticket.TicketCode,
                                        BarCode = q.Ticket.BarCode,
                                        MarketingId = q.MarketingId,
                                    }).ToList(),
                            ScheduleId = p.ScheduleId,
                            HallId = p.HallId,
                            OriginalValue = p.ShoppingCartSeatModels.Sum(q => q.Price)
                        }).ToList();
            }
            // With neither tickets nor goods there is nothing to order, so the method returns
            // false without calling the service.
            if (submitTicketsOrderModel == null && submitGoodsOrderModel == null)
            {
                return false;
            }

            try
            {
                List<PromoCalculateModel.PromotionInfo> promotionInfos = null;
                if (promoCalculateModel != null)
                {
                    promotionInfos = promoCalculateModel.PromotionInfoList;
                }

                // A selected marketing activity that has a code replaces the promotions that came
                // from promoCalculateModel.
                if (SelectedMarketingPromotionInfo != null &&
                    !string.IsNullOrWhiteSpace(SelectedMarketingPromotionInfo.ActivityCode))
                {
                    promotionInfos = SelectedMarketingPromotionInfo.PromotionInfoList;
                }

                if (promotionInfos != null)
                {
                    // Each promotion's point list is overwritten in place and keeps only points
                    // where AppUse is set, so the caller's promotion objects are changed too.
                    promotionInfos.ForEach(
                        p => p.PromotionPointModels = p.PromotionPointModels.Where(q => q.AppUse).Select(q => q).ToList());
                }

                // A member's mobile number, when present, takes priority over the phone number
                // typed in.
                var phone = _inputMobilePhone;
                if (!string.IsNullOrEmpty(_memberMobile))
                {
                    phone = _memberMobile;
                }

                //判断输入的手机号是否会员
                if (!string.IsNullOrEmpty(phone) && _memberAccountModel == null)
                {
                    var memberAccounts =
                    Container.GetExportedValue<IDataService>().GetMemberAccounts("", phone, "");
                    if (!memberAccounts.IsNotNullOrEmpty())
                    {
                        if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("未注册会员不能积分提示"), "", MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("继续支付"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
                        {
                            return false;
                        }
                    }
                }

                orderResult =
                       Container.GetExportedValue<IDataService>()
                           .SubmitOrder(OutId, submitTicketsOrderModel, submitGoodsOrderModel, paymentList,
                               promotionInfos, phone);
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
                // The result of HandleApiCode becomes the return value, so some API errors may
                // still count as handled.
                return HandleApiCode(ex.ResultCode);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                return false;
            }

            // A null result, a fixed/failed result, a closed order or a cancelled order each
            // produce a fresh OutId, so the next attempt is a new submission.
            if (orderResult == null)
            {
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            if (orderResult.Status == OrderStatus.Fix)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            if (orderResult.Status == OrderStatus.Close)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单关闭"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            if (orderResult.Status == OrderStatus.Cancel)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单取消"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            // An empty order id does not reset OutId, so a retry resends the same key.
            if (string.IsNullOrWhiteSpace(orderResult.OrderId))
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败,订单号为空"), "", MessageBoxButton.OK);
                return false;
            }
            // A status other than Success means payment is still pending and has to be completed
            // through the QR view.
            if (orderResult.Status != OrderStatus.Success)
            {
                // Order kind passed to the QR view: 4 for tickets plus goods, 1 for tickets only,
                // 2 for goods only.
                int payWay = 0;
                if (submitGoodsOrderModel != null && submitTicketsOrderModel != null)
                {
                    payWay = 4;
                }
                else if (submitTicketsOrderModel != null)
                {
                    payWay = 1;
                }
                else
                {
                    payWay = 2;
                }

                var payWayName = "";
                string paymentMethodCode = "";
                decimal payAmount = 0;

                // These lookups use the numeric enum value as the code. When more than one is
                // present the last match wins, so 321 pay takes priority over Ali, and Ali over
                // Wx.
                var paymentWayModel = paymentList.FirstOrDefault(p => p.PaymentMethodCode == ((int)PaymentWayCode.WxScanCodePay).ToString());
                if (paymentWayModel != null)
                {
                    payWayName = paymentWayModel.PaymentMethodName;
                    paymentMethodCode = paymentWayModel.PaymentMethodCode;
                    payAmount = paymentWayModel.PayAmount;
                }

                paymentWayModel = paymentList.FirstOrDefault(p => p.PaymentMethodCode == ((int)PaymentWayCode.AliScanCodePay).ToString());
                if (paymentWayModel != null)
                {
                    payWayName = paymentWayModel.PaymentMethodName;
                    paymentMethodCode = paymentWayModel.PaymentMethodCode;
                    payAmount = paymentWayModel.PayAmount;
                }

                paymentWayModel = paymentList.FirstOrDefault(p => p.PaymentMethodCode == ((int)PaymentWayCode._321Pay).ToString());
                if (paymentWayModel != null)
                {
                    payWayName = paymentWayModel.PaymentMethodName;
                    paymentMethodCode = paymentWayModel.PaymentMethodCode;
                    payAmount = paymentWayModel.PayAmount;
                }

                // For these methods a missing PayCode means there is no QR code to show, so
                // payment is abandoned; OutId is left as it is.
                if (paymentMethodCode == PaymentWayCode.ScanCodePay.ToString() ||
                    paymentMethodCode == PaymentWayCode.AliScanCodePay.ToString() ||
                    paymentMethodCode == PaymentWayCode.ZxgcPay.ToString())
                {
                    if (string.IsNullOrWhiteSpace(orderResult.PayCode))
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("二维码为空支付失败"), "", MessageBoxButton.OK);
                        return false;
                    }
                }

                var result = Container.GetExportedValue<IPayModule>().ShowQrCodeView(orderResult.OrderId, OutId, payWay, orderResult.PayCode, payAmount, payWayName);
                // A result of 3 flags a switch to barcode pay, and the attempt still returns
                // false.
                if (result == 3)
                {
                    _isChangeBarPay = true;
                }

                // Only 1 counts as paid; any other result, including 3, generates a new OutId and
                // aborts.
                if (result != 1)
                {
                    OutId = Guid.NewGuid().ToString("N");
                    return false;
                }
            }

            // From here the order is paid. Printing and member-refresh failures are reported but
            // never change the true result.
            LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("支付成功"));
            //弹出钱箱
            Container.GetExportedValue<IPrinterService>().OpenCashBox();


            //打印影票
            var printResult = false;

            if (orderResult.PrintCodes != null && orderResult.PrintCodes.Count > 0)
            {
                try
                {
                    // An exception while printing one code is swallowed silently, and printResult
                    // keeps the outcome of the last code only, so an earlier failure can go
                    // unreported.
                    orderResult.PrintCodes.ForEach(p =>
                        {
                            try
                            {
                                if (Container.GetExportedValue<IDataService>().UsePrinterFacad())
                                {
                                    printResult = Container.GetExportedValue<IPrinterService>().CreateexExteriorFacadePrinter().Print(p, 1);
                                }
                                else
                                {
                                    printResult = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter().Print(p, 1);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        });
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);

                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }

                if (!printResult)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印影票失败"), "", MessageBoxButton.OK);
                }
            }
            // The user settings are refreshed after a sale; the returned value is discarded.
            Container.GetExportedValue<IDataService>().GetUserSettingModel(true);

            try
            {
                var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.GoodsSaleInvoice);
                if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                {
                    if (submitGoodsOrderModel != null)
                    {
                        var goodOrderInfoModel = new GoodOrderInfoModel();
                        goodOrderInfoModel = Container.GetExportedValue<IDataService>().GetGoodsOrderInfo(orderResult.OrderId);
                        var paymentWay =
                            paymentList.FirstOrDefault(
                                p => p.PaymentMethodCode == PaymentWayCode.ScanCodePay.ToString());
                        // For mixed ticket and goods orders with scan-code pay, whatever the goods
                        // order has not covered is shown as box-office cash. For example, 80
                        // scanned minus 50 already on the goods order gives a row of 30.
                        if (TicketShoppingCartModels != null && TicketShoppingCartModels.Count > 0)
                        {
                            decimal alreadyPay = 0;
                            if (paymentWay != null)
                            {
                                alreadyPay = goodOrderInfoModel.PaymentList.Sum(p => p.PayAmount);

                                var diff = paymentWay.PayAmount - alreadyPay;
                                goodOrderInfoModel.PaymentList.Add(
                                    new PaymentWayModel
                                    {
                                        PayAmount = diff,
                                        PaymentMethodCode = PaymentWayCode.BoxOfficeCash.ToString(),
                                        PaymentMethodName = ResourceHelper.ToResourceString("票房现金")
                                    });
                            }
                        }

                        if (paymentWay != null)
                        {
                            // The amount tendered is the scan-code amount plus change. For
                            // example, 50 plus 10 change gives 60.
                            goodOrderInfoModel.CashReality = paymentWay.PayAmount + ChangeMoney;
                            goodOrderInfoModel.CashOddChange = ChangeMoney;
                        }

                        var goodPrinter = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();

                        // printResult reflects only the final copy printed.
                        for (var i = 0; i < printSetModel.PrintCount; i++)
                        {
                            printResult = goodPrinter.PrintGoodSaleCheck(goodOrderInfoModel);
                        }

                        if (!printResult)
                        {
                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印销售小票失败"), "", MessageBoxButton.OK);
                        }
                    }
                }
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }

            //打印三方支付凭证
            var paymentWayThird =
                paymentList.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.WxScanCodePay.ToString() || p.PaymentMethodCode == PaymentWayCode.AliScanCodePay.ToString());
            if (paymentWayThird != null)
            {
                try
                {
                    if (paymentWayThird.PaymentMethodCode == PaymentWayCode.AliScanCodePay.ToString() || paymentWayThird.PaymentMethodCode == PaymentWayCode.AliPay.ToString())
                    {
                        var title = ResourceHelper.ToResourceString("支付宝") + ResourceHelper.ToResourceString("交易凭证");
                        var thirdPrintModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.Alipay);
                        if (thirdPrintModel != null && thirdPrintModel.IsPrintFlag && thirdPrintModel.PrintCount > 0)
                        {
                            var thirdPartyPrinter = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();
                            for (var i = 0; i < thirdPrintModel.PrintCount; i++)
                            {
                                thirdPartyPrinter.PrintThirdPayment(new ThirdPaymentPrintModel
                                {
                                    Money = paymentWayThird.PayAmount,
                                    OrdId = orderResult.OrderId,
                                    Title = title
                                });
                            }
                        }
                    }
                    if (paymentWayThird.PaymentMethodCode == PaymentWayCode.WxScanCodePay.ToString() || paymentWayThird.PaymentMethodCode == PaymentWayCode.ScanCodePay.ToString())
                    {
                        var title = ResourceHelper.ToResourceString("微信") + ResourceHelper.ToResourceString("交易凭证");
                        var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.WeChat);
                        if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                        {
                            var thirdPartyPrinter = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();
                            for (var i = 0; i < printSetModel.PrintCount; i++)
                            {
                                thirdPartyPrinter.PrintThirdPayment(new ThirdPaymentPrintModel
                                {
                                    Money = paymentWayThird.PayAmount,
                                    OrdId = orderResult.OrderId,
                                    Title = title
                                });
                            }
                        }
                    }
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印支付凭证失败"), "", MessageBoxButton.OK);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }

            }

            //判断是否有会员卡支付，是的话重新获取最新的信息
            try
            {
                Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
                // The card is fetched again so the voucher shows the balance and points after the
                // sale. If the lookup returns null, the card-type checks below throw and are
                // reported by the outer catch.
                if (CardInfoModel != null)
                {
                    var cardInfoModel2 = Container.GetExportedValue<IDataService>().GetCard(CardInfoModel.CardNo);
                    if (cardInfoModel2 != null)
                    {
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() => CardInfoModel = cardInfoModel2));
                    }

                    MemberPrintModel memberPrintModel = null;
                    var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.MemberConsume);
                    if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                    {
                        var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                        var workstationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
                        // Deposit and discount cards print the consumed amount from the Member
                        // payment row. Without that row, no voucher is printed.
                        if (cardInfoModel2.CardType == CardTypeEnum.Deposit || cardInfoModel2.CardType == CardTypeEnum.Discount)
                        {
                            var paymentWayMenber =
                                paymentList.FirstOrDefault(p => p.PaymentMethodCode == ((int)PaymentWayCode.Member).ToString());
                            if (paymentWayMenber != null)
                            {
                                memberPrintModel = new MemberPrintModel();
                                memberPrintModel.ConsumeMoney = paymentWayMenber.PayAmount;
                                memberPrintModel.CardNo = cardInfoModel2.CardNo;
                                memberPrintModel.Balance = cardInfoModel2.Balance;
                                memberPrintModel.MemberPoints = cardInfoModel2.MemberPoints;
                                memberPrintModel.OrderId = orderResult.OrderId;
                                memberPrintModel.Account = userModel.Account;
                                memberPrintModel.WorkstationName = workstationModel.WorkstationName;
                            }
                        }

                        // Count cards print consumed times: the sum of seat quantities in the
                        // first ticket cart. For example, 2 seats of 1 each give 2.
                        if (cardInfoModel2.CardType == CardTypeEnum.Counts && TicketShoppingCartModels != null)
                        {
                            var ticketShoppingCartModel = TicketShoppingCartModels.FirstOrDefault();
                            if (ticketShoppingCartModel != null)
                            {
                                var consumeTimes = ticketShoppingCartModel.ShoppingCartSeatModels.Sum(p => p.Qty);
                                memberPrintModel = new MemberPrintModel();
                                memberPrintModel.ConsumeTimes = consumeTimes;
                                memberPrintModel.CardNo = cardInfoModel2.CardNo;
                                memberPrintModel.UsefulBenTickets = cardInfoModel2.UsefulBenTickets;
                                memberPrintModel.MemberPoints = cardInfoModel2.MemberPoints;
                                memberPrintModel.OrderId = orderResult.OrderId;
                                memberPrintModel.Account = userModel.Account;
                                memberPrintModel.WorkstationName = workstationModel.WorkstationName;
                            }
                        }

                        if (memberPrintModel != null)
                        {
                            printResult = false;
                            try
                            {
                                printResult = Container.GetExportedValue<IPrinterService>().CreateMemberPrinter().PrintMemberConsume(memberPrintModel);
                            }
                            catch (Exception ex)
                            {
                                LantatoDialog.ShowExceptionMessage(ex);
                                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                            }
                            if (!printResult)
                            {
                                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印会员消费凭证失败"), "", MessageBoxButton.OK);
                            }
                        }
                    }
                }

            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }

            //判断输入框是否有会员账号
            if (_cardInfoModel == null)
            {
                var phone2 = _inputMobilePhone;
                if (!string.IsNullOrEmpty(_memberMobile))
                {
                    phone2 = _memberMobile;
                }
                if (!string.IsNullOrWhiteSpace(phone2))
                {
                    var memberAccounts =
                Container.GetExportedValue<IDataService>().GetMemberAccounts("", phone2, "");
                    if (memberAccounts.IsNotNullOrEmpty())
                    {
                        DispatcherHelper.UIDispatcher.Invoke(
               new Action(() => PresentWindow(memberAccounts)));
                    }
                }
            }

            // The payment state is cleared on the UI thread only after all printing and the member
            // prompt have finished.
            DispatcherHelper.UIDispatcher.Invoke(new Action(ClearPay));

            return true;
        }
    }
}

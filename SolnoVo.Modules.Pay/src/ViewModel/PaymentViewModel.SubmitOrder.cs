/*
 * Submits a ticket and goods sale and carries it through to payment and printing. Screen payment
 * rows and the caller's entries are merged into one list, and that list is compared with the
 * previous call's list to decide whether the OutId request key is kept or regenerated. The order
 * models are built, and the order is sent through IDataService. Unless the order reports success
 * at once, a QR payment view is shown. After payment succeeds, the cash box opens, and tickets,
 * goods receipts, wallet vouchers and member vouchers are printed. Card data is refreshed and
 * AfterPaySucessOperation runs. It returns true only when payment completes.
 */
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
            // The list is rebuilt on every call. Screen rows map PaymentWayCode to
            // PaymentMethodCode and Money to PayAmount, and they carry no PointCount or
            // SelectCustomPay.
            var paymentList = new List<PaymentWayModel>();

            // Each row chosen on screen becomes a payment entry with its entered money.
            PaymentWayObservableModels.ToList().ForEach(
                p =>
                    paymentList.Add(new PaymentWayModel
                    {
                        PaymentMethodCode = p.PaymentWayCode,
                        PayAmount = p.Money,
                        PaymentMethodName = p.Name,
                        PaymentConfigId = p.PaymentConfigId,
                        PayCode = p.PayCode,
                        CouponApply = p.CouponApply,
                        QrCode = p.QrCode
                    }));

            // Only the first entry of paymentWayModels decides what happens.
            if (paymentWayModels != null && paymentWayModels.Count > 0)
            {
                // When the first entry's code matches a screen row, only that row's amount changes
                // and the other entries are dropped. Otherwise every entry in paymentWayModels is
                // appended.
                var paymentWayModel = paymentWayModels.First();
                {
                    var payment =
                        paymentList.FirstOrDefault(
                            p => p.PaymentMethodCode == paymentWayModel.PaymentMethodCode);
                    if (payment != null)
                    {
                        // For example, a screen Cash row of 30 and a first entry of Cash 20 give a
                        // single Cash row of 50.
                        payment.PayAmount = payment.PayAmount + paymentWayModel.PayAmount;
                    }
                    else
                    {
                        // In this branch the whole list is appended, not just the first entry, and
                        // PointCount and SelectCustomPay are copied as well.
                        paymentWayModels.ForEach(
                            p => paymentList.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = p.PaymentMethodCode,
                                PayAmount = p.PayAmount,
                                PaymentMethodName = p.PaymentMethodName,
                                PaymentConfigId = p.PaymentConfigId,
                                PayCode = p.PayCode,
                                PointCount = p.PointCount,
                                CouponApply = p.CouponApply,
                                QrCode = p.QrCode,
                                SelectCustomPay = p.SelectCustomPay
                            }));
                    }
                }
            }
            // Member card rows carry the member and the token of the validated password.
            paymentList.Where(
                               p => p.PaymentMethodCode == PaymentWayCode.MemberCard.ToString() || p.PaymentMethodCode == PaymentWayCode.CardBalance.ToString())
                       .ToList().ForEach(p =>
            {
                // Each member card or card balance row gets the view model's current Token,
                // AccountId and MemberCardNo, whatever member state is loaded at this moment.
                p.Token = Token;
                p.AccountId = AccountId;
                p.MemberCardNo = MemberCardNo;
            });
            // OldPaymentWayList holds the list recorded on the previous call. When it is null, as
            // on a first call, OutId is left untouched.
            if (OldPaymentWayList != null)
            {
                // A different number of rows counts as a new payment shape, so a fresh OutId is
                // generated for the request.
                if (OldPaymentWayList.Count != paymentList.Count)
                {
                    OutId = Guid.NewGuid().ToString("N");
                }
                else
                {
                    // With equal counts, OutId is regenerated when any current row has no old row
                    // with the same code and amount. For example, old [Cash 50] and new [Cash 40]
                    // give a new OutId. Identical rows keep OutId, so a resubmission of the same
                    // payments reuses the key.
                    paymentList.ForEach(p =>
                    {
                        // A count of zero means no old row matches both the code and the amount of
                        // this row.
                        if (OldPaymentWayList.Count(q => q.PaymentMethodCode == p.PaymentMethodCode && q.PayAmount == p.PayAmount) <= 0)
                        {
                            OutId = Guid.NewGuid().ToString("N");
                        }
                    });
                }
            }


            // A copy is recorded before point payments are added below, so the next comparison
            // sees the same shape.
            OldPaymentWayList = paymentList.ToList();

            // The goods model is built from the displayed cart and the tickets model from view
            // model state. Either one may be null, and the check below rejects the case where both
            // are null.
            SubmitGoodsOrderModel submitGoodsOrderModel = CreateSubmitGoodsOrderModel(DisplayGoodShoppingCartModelList);
            SubmitTicketsOrderModel submitTicketsOrderModel = CreateSubmitTicketsOrderModel();
            OrderResultModel orderResult = null;
            // Both models are stored on the view model before any validation, so they stay set
            // even when the method returns false.
            SubmitGoodsOrderModel = submitGoodsOrderModel;
            SubmitTicketsOrderModel = submitTicketsOrderModel;

            // Seats and goods exchanged for points each add a point payment.
            PaymentList = paymentList;
            // Seats from every ticket cart are flattened first, and only seats whose selected
            // price is a member point price are passed on.
            if (TicketShoppingCartModels != null)
            {
                TicketShoppingCartModels.SelectMany(p => p.ShoppingCartSeatModels)
                    .Where(p => p.SelectedTicketTypePriceModel.IsMemberPoint).ToList().ForEach(AddPointPaymentWayModel);
            }
            if (DisplayGoodShoppingCartModelList != null)
            {
                // Goods lines are filtered on their own IsMemberPoint flag.
                DisplayGoodShoppingCartModelList.Where(p => p.IsMemberPoint).ToList().ForEach(AddPointPaymentWayModel);
            }

            // With nothing to order, the method returns false without a message. PaymentList and
            // OldPaymentWayList have already been updated by this point.
            if (submitTicketsOrderModel == null && submitGoodsOrderModel == null)
            {
                return false;
            }

            try
            {
                // promotionInfos comes from promoCalculateModel, or is null when there is none.
                List<PromoCalculateModel.PromotionInfo> promotionInfos = null;
                if (promoCalculateModel != null)
                {
                    promotionInfos = promoCalculateModel.PromotionInfoList;
                }

                // A selected marketing promotion with a non-blank ActivityCode overrides the
                // calculated promotions completely.
                if (SelectedMarketingPromotionInfo != null &&
                    !string.IsNullOrWhiteSpace(SelectedMarketingPromotionInfo.ActivityCode))
                {
                    promotionInfos = SelectedMarketingPromotionInfo.PromotionInfoList;
                }

                // The member's mobile takes priority over the typed phone whenever it is
                // non-empty.
                var phone = _inputMobilePhone;
                if (!string.IsNullOrEmpty(_memberMobile))
                {
                    phone = _memberMobile;
                }

                //判断输入的手机号是否会员
                if (!string.IsNullOrEmpty(phone) && _memberAccountModel == null)
                {
                    // The lookup runs only when there is a phone number and no member account has
                    // been loaded yet.
                    var memberAccounts =
                    Container.GetExportedValue<IDataService>().GetMemberAccounts("", phone, "");
                    if (!memberAccounts.IsNotNullOrEmpty())
                    {
                        // When no account exists for the phone, the cashier must confirm to
                        // continue. Any answer other than Yes aborts with false, and OutId is
                        // kept.
                        if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("未注册会员不能积分提示"), "", MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("继续支付"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
                        {
                            return false;
                        }
                    }
                }

                // OutId goes with the order, so repeated submissions of an unchanged payment list
                // send the same key.
                orderResult =
                       Container.GetExportedValue<IDataService>()
                           .SubmitOrder(OutId, submitTicketsOrderModel, submitGoodsOrderModel, paymentList,
                               promotionInfos, phone);
            }
            catch (ApiException ex)
            {
                // API errors are shown without logging, and other exceptions are shown and logged.
                // Both return false and keep OutId, so a retry with the same payments reuses it.
                LantatoDialog.ShowApiMessage(ex);
                return false;
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                return false;
            }

            // A null result gives a fresh OutId, so the next attempt is sent as a new request.
            if (orderResult == null)
            {
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            // Failed, closed and cancelled orders each show their own message, regenerate OutId
            // and return false.
            if (orderResult.Status == OrderStatus.ORDER_FAIL)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            if (orderResult.Status == OrderStatus.ORDER_CLOSE)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单关闭"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            if (orderResult.Status == OrderStatus.ORDER_CANCEL)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单取消"), "", MessageBoxButton.OK);
                OutId = Guid.NewGuid().ToString("N");
                return false;
            }

            // A missing order id aborts the sale, but unlike the status cases above it keeps
            // OutId.
            if (string.IsNullOrWhiteSpace(orderResult.OrderId))
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败,订单号为空"), "", MessageBoxButton.OK);
                return false;
            }
            // Any other status that reaches this point needs the customer to finish payment
            // through the QR view.
            if (orderResult.Status != OrderStatus.ORDER_SUCCESS)
            {
                // The scene is TicketAndGood when both models exist and TicketNoCinema for tickets
                // only. Otherwise it is Good, because the earlier null check guarantees a goods
                // model here.
                int orderCategory = 0;
                if (submitGoodsOrderModel != null && submitTicketsOrderModel != null)
                {
                    orderCategory = (int)ShowQrCodeScene.TicketAndGood;
                }
                else if (submitTicketsOrderModel != null)
                {
                    orderCategory = (int)ShowQrCodeScene.TicketNoCinema;
                }
                else
                {
                    orderCategory = (int)ShowQrCodeScene.Good;
                }

                var payWayName = "";
                string paymentMethodCode = "";
                decimal payAmount = 0;

                // The wallet row decides the name and amount shown with the QR code; when more
                // than one is present the last one wins.
                var walletCodes = new[] { PaymentWayCode.AliMicroPay, PaymentWayCode.OpenAliPay, PaymentWayCode.WeChatPay, PaymentWayCode.OpenWeChatPay, PaymentWayCode.SuningPay, PaymentWayCode.SuningYeePay,
                        PaymentWayCode.Alipay, PaymentWayCode.AlipayScan, PaymentWayCode.WechatPayMicro, PaymentWayCode.WechatPayScan, PaymentWayCode.EpayMicro, PaymentWayCode.EpayScan }
                    .Select(p => p.ToString()).ToList();
                // When no wallet row exists, the QR view receives an empty name, an empty code and
                // an amount of 0.
                var paymentWayModel = paymentList.LastOrDefault(p => walletCodes.Contains(p.PaymentMethodCode));
                if (paymentWayModel != null)
                {
                    payWayName = paymentWayModel.PaymentMethodName;
                    paymentMethodCode = paymentWayModel.PaymentMethodCode;
                    payAmount = paymentWayModel.PayAmount;
                }

                // For the static QR methods a missing PayCode means there is no QR code to show,
                // so payment is abandoned; OutId is left as it is.
                if (paymentMethodCode == PaymentWayCode.OpenAliPay.ToString() ||
                    paymentMethodCode == PaymentWayCode.OpenWeChatPay.ToString() ||
                    paymentMethodCode == PaymentWayCode.SuningYeePay.ToString() ||
                    paymentMethodCode == PaymentWayCode.AlipayScan.ToString() ||
                    paymentMethodCode == PaymentWayCode.WechatPayScan.ToString() ||
                    paymentMethodCode == PaymentWayCode.EpayScan.ToString())
                {
                    if (string.IsNullOrWhiteSpace(orderResult.PayCode))
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("二维码为空支付失败"), "", MessageBoxButton.OK);
                        return false;
                    }
                }

                // The QR view returns an int that is compared against PayStatus values. Its amount
                // is the wallet row's amount, not the order total.
                var result = Container.GetExportedValue<IPayModule>().ShowQrCodeView(orderResult.OrderId, OutId, orderCategory, orderResult.PayCode, payAmount, payWayName);
                // ChangeBarPay sets _isChangeBarPay, but it is not Success, so the method still
                // regenerates OutId and returns false.
                if (result == (int)PayStatus.ChangeBarPay)
                {
                    _isChangeBarPay = true;
                }

                if (result != (int)PayStatus.Success)
                {
                    OutId = Guid.NewGuid().ToString("N");
                    return false;
                }
            }

            // This point is reached when the order succeeded directly or when the QR view reported
            // Success.
            LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("支付成功"));
            //弹出钱箱
            Container.GetExportedValue<IPrinterService>().OpenCashBox();


            //打印影票
            printResult = false;

            // printResult is a field and is reset to false before ticket printing. An exception
            // thrown while printing one code stops the remaining codes. The failure message is
            // shown afterwards whenever printResult is still false, including after an exception.
            // Print failures never change the return value.
            if (orderResult.PrintCodes != null && orderResult.PrintCodes.Count > 0)
            {
                try
                {
                    // Each print code is a pickup number; printResult keeps the outcome of the last
                    // one.
                    orderResult.PrintCodes.ForEach(PrintTicket);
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
            // User settings are reloaded with the true argument here, and again before the card
            // refresh below.
            Container.GetExportedValue<IDataService>().GetUserSettingModel(true);

            try
            {
                // A goods receipt prints only when the goods print setting is enabled with a
                // positive count and the sale included goods.
                var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.Good);
                if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                {
                    if (submitGoodsOrderModel != null)
                    {
                        // The order details are looked up by PickupCode, falling back to OrderId
                        // when PickupCode is blank.
                        var goodOrderInfoModel = Container.GetExportedValue<IDataService>().GetGoodsOrderInfo(
                            string.IsNullOrWhiteSpace(orderResult.PickupCode) ? orderResult.OrderId : orderResult.PickupCode);
                        // Only the first row with code PaymentWayCode.现金 fills the tendered and
                        // change fields. A sale without cash prints those fields as the lookup
                        // returned them.
                        var paymentWay =
                            paymentList.FirstOrDefault(
                                p => p.PaymentMethodCode == PaymentWayCode.现金.ToString());

                        if (paymentWay != null)
                        {
                            // The amount tendered is the cash amount plus change. For example, 50
                            // plus 10 change gives 60.
                            goodOrderInfoModel.CashReality = paymentWay.PayAmount + ChangeMoney;
                            goodOrderInfoModel.CashOddChange = ChangeMoney;
                        }

                        var goodPrinter = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();

                        // Each copy reprints the same receipt, and printResult keeps only the last
                        // copy's outcome. For example, with PrintCount 2 the first copy can fail
                        // and no message appears if the second succeeds.
                        for (var i = 0; i < printSetModel.PrintCount; i++)
                        {
                            printResult = goodPrinter.PrintGoodSaleCheck(goodOrderInfoModel, false, false);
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
            var aliCodes = new[] { PaymentWayCode.支付宝, PaymentWayCode.AliMicroPay, PaymentWayCode.OpenAliPay, PaymentWayCode.Alipay, PaymentWayCode.AlipayScan }.Select(p => p.ToString()).ToList();
            var weChatCodes = new[] { PaymentWayCode.微信, PaymentWayCode.WeChatPay, PaymentWayCode.OpenWeChatPay, PaymentWayCode.WechatPayMicro, PaymentWayCode.WechatPayScan }.Select(p => p.ToString()).ToList();
            // Only the first row whose code is in either list gets a voucher, and the voucher
            // shows that row's PayAmount, not the order total.
            var paymentWayThird =
                paymentList.FirstOrDefault(p => aliCodes.Contains(p.PaymentMethodCode) || weChatCodes.Contains(p.PaymentMethodCode));
            if (paymentWayThird != null)
            {
                try
                {
                    // The voucher title and the print setting type follow the list the row's code
                    // belongs to. The copy count comes from that setting.
                    if (aliCodes.Contains(paymentWayThird.PaymentMethodCode))
                    {
                        var title = ResourceHelper.ToResourceString("支付宝") + ResourceHelper.ToResourceString("交易凭证");
                        var thirdPrintModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.AliPay);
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
                    // This check runs independently of the one above, using the WeiXinPay setting
                    // and the WeChat title.
                    if (weChatCodes.Contains(paymentWayThird.PaymentMethodCode))
                    {
                        var title = ResourceHelper.ToResourceString("微信") + ResourceHelper.ToResourceString("交易凭证");
                        var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.WeiXinPay);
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
                    // Non-API errors show a generic voucher failure message instead of the
                    // exception details and are logged.
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印支付凭证失败"), "", MessageBoxButton.OK);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }

            }

            //判断是否有会员卡支付，是的话重新获取最新的信息
            try
            {
                Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
                // The refresh only happens when card info is loaded. The card is fetched again by
                // number so the printed balance and points reflect this sale.
                if (CardInfoModel != null)
                {
                    var refreshedCardInfoModel = Container.GetExportedValue<IDataService>().GetCard(CardInfoModel.CardNo);
                    if (refreshedCardInfoModel != null)
                    {
                        // The assignment goes through the UI dispatcher's Invoke, which waits
                        // until the property has been set.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() => CardInfoModel = refreshedCardInfoModel));
                    }

                    MemberPrintModel memberPrintModel = null;
                    var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.Card);
                    // A member voucher prints only when the card print setting is enabled with a
                    // positive count. The user and workstation are fetched only in that case.
                    if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                    {
                        var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                        var workstationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
                        // Deposit and gift cards print the consumed amount from the member card
                        // payment row. Without that row, no voucher is printed.
                        if (refreshedCardInfoModel.CardType == CardTypeEnum.DEPOSIT || refreshedCardInfoModel.CardType == CardTypeEnum.GIFT)
                        {
                            // The consumed money is the first member card or card balance row's
                            // amount. For example, a 45 card payment prints ConsumeMoney 45 next
                            // to the refreshed balance.
                            var paymentWayMenber =
                                paymentList.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.MemberCard.ToString() || p.PaymentMethodCode == PaymentWayCode.CardBalance.ToString());
                            if (paymentWayMenber != null)
                            {
                                memberPrintModel = new MemberPrintModel();
                                memberPrintModel.ConsumeMoney = paymentWayMenber.PayAmount;
                                memberPrintModel.CardNo = refreshedCardInfoModel.CardNo;
                                memberPrintModel.Balance = refreshedCardInfoModel.Balance;
                                memberPrintModel.MemberPoints = refreshedCardInfoModel.MemberPoints;
                                memberPrintModel.OrderId = orderResult.OrderId;
                                memberPrintModel.Account = userModel.Account;
                                memberPrintModel.WorkstationName = workstationModel.WorkstationName;
                            }
                        }

                        // Count cards print consumed times: the number of seats in the first
                        // ticket cart.
                        if (refreshedCardInfoModel.CardType == CardTypeEnum.METER && TicketShoppingCartModels != null)
                        {
                            // Only the first ticket cart is considered. Without one, nothing is
                            // printed for a count card.
                            var ticketShoppingCartModel = TicketShoppingCartModels.FirstOrDefault();
                            if (ticketShoppingCartModel != null)
                            {
                                // For example, three seats in that cart print ConsumeTimes 3.
                                var consumeTimes = ticketShoppingCartModel.ShoppingCartSeatModels.Count;
                                memberPrintModel = new MemberPrintModel();
                                memberPrintModel.ConsumeTimes = consumeTimes;
                                memberPrintModel.CardNo = refreshedCardInfoModel.CardNo;
                                memberPrintModel.UsefulBenTickets = refreshedCardInfoModel.UsefulBenTickets;
                                memberPrintModel.MemberPoints = refreshedCardInfoModel.MemberPoints;
                                memberPrintModel.OrderId = orderResult.OrderId;
                                memberPrintModel.Account = userModel.Account;
                                memberPrintModel.WorkstationName = workstationModel.WorkstationName;
                            }
                        }

                        if (memberPrintModel != null)
                        {
                            // Print errors are caught here so they are logged without reaching the
                            // outer catch. The failure message then shows because printResult
                            // stays false.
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
                var phone = _inputMobilePhone;
                if (!string.IsNullOrEmpty(_memberMobile))
                {
                    phone = _memberMobile;
                }
                if (!string.IsNullOrWhiteSpace(phone))
                {
                    var memberAccounts =
                Container.GetExportedValue<IDataService>().GetMemberAccounts("", phone, "");
                    if (memberAccounts.IsNotNullOrEmpty())
                    {
                        DispatcherHelper.UIDispatcher.Invoke(
               new Action(() => ShowMemberCardInfoView(memberAccounts)));
                    }
                }
            }

            // The after-payment step runs last, through the UI dispatcher, once all printing and
            // refreshes have finished or failed. The method then reports success.
            DispatcherHelper.UIDispatcher.Invoke(new Action(AfterPaySucessOperation));

            return true;
        }
    }
}

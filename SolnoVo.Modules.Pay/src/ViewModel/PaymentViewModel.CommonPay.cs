/*
 * Routes a selected payment method to its own dialog, QR view or card-terminal flow, turns the
 * outcome into a row in PaymentWayObservableModels and, for most methods, submits the order in the
 * background. The whole handler runs through the UI dispatcher, so dialogs are modal there, while
 * SubmitOrder, member lookup and promotion calculation run on Task.Factory.StartNew tasks. IsBusy
 * is set before each such task and cleared in its finally block. A row is added with AddPaymentWay
 * before submission and taken back out with RemovePaymentWay when SubmitOrder returns false or
 * throws. Point-exchange, voucher and coupon dialogs replace the shared PromoCalculateModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.View;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Frame;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.Extensions;
using System.Collections.ObjectModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 通用付款
        /// </summary>
        private void OnCommonPayCommand(PaymentWayModel paymentWayModel)
        {
            // A click that arrives while a background submission, member lookup or promotion
            // calculation is still running is dropped. Each of those tasks clears IsBusy in its
            // finally block, so the command works again once the task ends.
            if (IsBusy)
            {
                return;
            }
            if (paymentWayModel == null)
            {
                return;
            }

            // Codes are compared as enum member names through ToString. With nothing left to pay,
            // only cash, custom and member-point exchange may still go on. Any other code shows
            // the localized message and stops before any dialog opens.
            if (StayPayMoney == 0 && paymentWayModel.PaymentMethodCode != PaymentWayCode.现金.ToString()
                && paymentWayModel.PaymentMethodCode != PaymentWayCode.自定义.ToString()
                && paymentWayModel.PaymentMethodCode != PaymentWayCode.会员积分兑换.ToString()
                )
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("待付金额为0"));
                return;
            }

            // Declared outside the dispatcher lambda so the background tasks below capture the
            // same variable. Their finally blocks read it to take the row back out when submission
            // fails.
            PaymentWayObservableModel paymentWayObservableModel = null;
            // Invoke on the UI dispatcher is synchronous, so every dialog opened directly in this
            // lambda is modal on the UI thread. The point-exchange block is a separate if. The
            // cash if then starts a single else-if chain, so at most one of the later branches
            // runs.
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                #region 兑换通用支付处理

                // Point exchange loads the member if needed and shows the exchange dialog. On
                // confirmation it replaces all payment rows with the dialog's promotion result. It
                // never calls SubmitOrder here.
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode.会员积分兑换.ToString())
                {
                    // IsBusy is raised before the task starts, so a repeated click is ignored
                    // until the finally block below clears it.
                    IsBusy = true;
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            bool result = true;

                            // The member lookup runs only when neither a card nor an account is
                            // loaded. If it returns false the exchange stops, and the finally
                            // block still clears IsBusy.
                            if (CardInfoModel == null && MemberAccountModel == null)
                            {
                                result = HanleMemberPay();
                            }
                            if (!result)
                            {
                                return;
                            }
                            int memberPoint = 0;
                            // The account's points take precedence over the card's. The cast to
                            // int drops any fraction, so a balance of 120.9 is offered as 120
                            // points.
                            if (MemberAccountModel != null)
                            {
                                memberPoint = (int)MemberAccountModel.MemberPoints;
                            }
                            else
                            {
                                memberPoint = (int)CardInfoModel.MemberPoints;
                            }

                            if (!result)
                            {
                                return;
                            }

                            IntegralExchangePayViewModel dlgViewModel = null;
                            // This body runs on a pool thread, so the dialog is marshalled back to
                            // the UI thread. Invoke blocks until the dialog closes, so
                            // dlgViewModel is assigned and its Result is final by the time it is
                            // read below.
                            DispatcherHelper.UIDispatcher.Invoke(() =>
                            {
                                var dlgView = new IntegralExchangePayView();
                                dlgViewModel = new IntegralExchangePayViewModel();
                                dlgViewModel.AllPoint = memberPoint;
                                dlgViewModel.PaymentViewModel = this;
                                // Only the first ticket cart entry is handed over, or null when
                                // there is no ticket list, together with the displayed goods list.
                                dlgViewModel.SetTicketGood(TicketShoppingCartModels != null ? TicketShoppingCartModels.FirstOrDefault() : null,
                                    DisplayGoodShoppingCartModelList);
                                dlgView.DataContext = dlgViewModel;
                                dlgView.ShowStandardDialog();
                            });

                            // On confirmation every existing row is removed first, and then the
                            // dialog's calculation becomes the current PromoCalculateModel. ToList
                            // takes a snapshot, so RemovePaymentWay can change the collection
                            // while the loop runs.
                            if (dlgViewModel.Result)
                            {
                                if (PaymentWayObservableModels != null)
                                {
                                    //清空之前的所有付款方式
                                    PaymentWayObservableModels.ToList()
                                        .ForEach(x => RemovePaymentWay(x));
                                }
                                PromoCalculateModel = dlgViewModel.PromoCalculateModel;
                            }

                        }
                        catch (ApiException ex)
                        {
                            // An ApiException only shows the server's message. Any other exception
                            // is shown and also written to the system error log through the
                            // ILogService taken from the container. The branches below handle
                            // failures the same way.
                            LantatoDialog.ShowApiMessage(ex);
                        }
                        catch (Exception ex)
                        {
                            LantatoDialog.ShowExceptionMessage(ex);
                            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                        }
                        finally
                        {
                            // Runs on every path out of the task, including the early returns
                            // after a failed member lookup.
                            IsBusy = false;
                        }
                    });
                }


                #endregion

                #region 现金付款
                // The cash dialog starts with both the receivable and the paid amount at the
                // current amount due. It also receives this view model and the pressed payment
                // method.
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode.现金.ToString())
                {
                    var dlgView = new CashPaymentWayView();
                    var dlgViewModel = new CashPaymentWayViewModel()
                    {
                        ReceivableMoney = StayPayMoney,
                        PayMoney = StayPayMoney,
                        PaymentMethodName = paymentWayModel.PaymentMethodName,
                        PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                        PaymentViewModel = this,
                        PaymentWayModel = paymentWayModel,
                    };
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    // When the dialog sets IsPayed, the handler stops without adding a row or
                    // submitting, whatever Result holds.
                    if (dlgViewModel.IsPayed)
                    {
                        return;
                    }
                    if (dlgViewModel.Result)
                    {
                        // ChangeMoney and the row amount both come from the dialog. The row
                        // records ConfirmPayMoney, not PayMoney.
                        ChangeMoney = dlgViewModel.ChangeMoney;
                        paymentWayObservableModel = new PaymentWayObservableModel()
                        {
                            Key = paymentWayModel.PaymentMethodCode,
                            PaymentWayCode = paymentWayModel.PaymentMethodCode,
                            Money = dlgViewModel.ConfirmPayMoney,
                            Name = paymentWayModel.PaymentMethodName,
                            Number = 1
                        };
                        AddPaymentWay(paymentWayObservableModel);
                        // The amount due is checked again after the row is added. If anything is
                        // still due, the cash row stays in the list and the handler returns
                        // without submitting, so another method can be chosen for the rest.
                        if (StayPayMoney == 0)
                        {
                            // If another task already holds IsBusy, the added row stays in the
                            // list and no submission starts.
                            if (IsBusy)
                            {
                                return;
                            }
                            IsBusy = true;
                            // result starts false. An exception inside SubmitOrder therefore
                            // leaves it false, and the finally block removes the row just as it
                            // does for a refused submission.
                            bool result = false;
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // No payment list is passed here, unlike the hospitality
                                    // branch. SubmitOrder gets null and the current
                                    // PromoCalculateModel.
                                    result = SubmitOrder(null, PromoCalculateModel);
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
                                finally
                                {
                                    // IsBusy is cleared first. A false or failed submission then
                                    // takes the cash row back out, which leaves the list as it was
                                    // before the dialog.
                                    IsBusy = false;
                                    if (!result)
                                    {
                                        RemovePaymentWay(paymentWayObservableModel);
                                    }
                                }
                            });
                        }
                        return;
                    }
                }
                #endregion

                #region  补贴付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.补贴.ToString())
                {
                    //弹出选择补贴类型对话框
                    var dlgView = new SubsidyPaymentWayView();
                    // The subsidy dialog gets only the amount due. The key of the chosen subsidy
                    // type becomes the row's PayCode.
                    var dlgViewModel = new SubsidyPaymentWayViewModel()
                    {
                        ReceivableMoney = StayPayMoney,
                        PayMoney = StayPayMoney
                    };
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    // A confirmed amount of 0 or less adds nothing, and the handler ends without
                    // submitting.
                    if (dlgViewModel.ConfirmPayMoney > 0)
                    {
                        paymentWayObservableModel = new PaymentWayObservableModel()
                        {
                            Key = paymentWayModel.PaymentMethodCode,
                            PaymentWayCode = paymentWayModel.PaymentMethodCode,
                            PayCode = dlgViewModel.SelectedSubsidy.Key,
                            Money = dlgViewModel.ConfirmPayMoney,
                            Name = paymentWayModel.PaymentMethodName,
                            Number = 1
                        };
                        AddPaymentWay(paymentWayObservableModel);
                        // As with cash, submission starts only when the subsidy leaves nothing
                        // due. Otherwise the row stays and the handler returns.
                        if (StayPayMoney == 0)
                        {
                            if (IsBusy)
                            {
                                return;
                            }
                            IsBusy = true;
                            bool result = false;
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // A false result or an exception removes the subsidy row in
                                    // the finally block below.
                                    result = SubmitOrder(null, PromoCalculateModel);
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
                                finally
                                {
                                    IsBusy = false;
                                    if (!result)
                                    {
                                        RemovePaymentWay(paymentWayObservableModel);
                                    }
                                }
                            });
                        }
                        return;
                    }
                }
                #endregion

                #region 会员付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.会员.ToString())
                {
                    // Member payment only runs HanleMemberPay in the background. Its return value
                    // is not used here, and any rows or submission come from inside that method.
                    IsBusy = true;
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            HanleMemberPay();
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
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                    // Returns at once. IsBusy stays set until the lookup task ends.
                    return;
                }
                #endregion

                #region 抵券付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.抵券.ToString())
                {
                    //清空之前的非抵券付款
                    PaymentWayObservableModels.ToList().ForEach(x =>
                    {
                        // Rows are matched on Key here. Every row whose Key is not the voucher
                        // code is removed, over a ToList snapshot so the collection can change
                        // during the loop.
                        if (x.Key != PaymentWayCode.抵券.ToString())
                        {
                            RemovePaymentWay(x);
                        }
                    });

                    // The server checks vouchers against the actual order, so the ticket part and
                    // the goods part are built in the shape that submission uses. A part with an
                    // empty cart stays null.
                    var ticketOrder = CreateSubmitTicketsOrderModel();
                    var goodOrder = CreateSubmitGoodsOrderModel(DisplayGoodShoppingCartModelList);

                    var dlgView = new ThirdCouponPayView();
                    var dlgViewModel = new ThirdCouponPayViewModel();
                    // The two sums split the current rows by Key. For rows of voucher 30 and cash
                    // 20, AlreadyPayMoney is 20 and CouponMoney is 30. The view model's own totals
                    // and amount due are passed alongside.
                    dlgViewModel.AlreadyPayMoney = PaymentWayObservableModels.Sum(x => (x.Key == PaymentWayCode.抵券.ToString()) ? 0 : x.Money);
                    dlgViewModel.CouponMoney = PaymentWayObservableModels.Sum(x => (x.Key != PaymentWayCode.抵券.ToString()) ? 0 : x.Money);
                    dlgViewModel.TotalMoney = ToTalMoney;
                    dlgViewModel.PromoMoney = PromoMoney;
                    dlgViewModel.StayPayMoney = StayPayMoney;
                    dlgViewModel.TotalAlreadyPayMoney = AlreadyPayMoney;
                    dlgViewModel.PaymentViewModel = this;
                    // Vouchers already applied are passed to the query as pairs of template code
                    // (the row's PayCode) and count (the row's Number).
                    var couponList = PaymentWayObservableModels.Where(x => x.Key == PaymentWayCode.抵券.ToString()).ToList();
                    //构造参数
                    List<KeyValueModel<string, int>> keyValueModels = new List<KeyValueModel<string, int>>();
                    couponList.ForEach(x => keyValueModels.Add(new KeyValueModel<string, int>()
                    {
                        Key = x.PayCode,
                        Value = x.Number
                    }));
                    // The current calculation is handed over before QueryThirdCoupon runs. The
                    // query is called on the UI thread before the dialog is shown.
                    dlgViewModel.PromoCalculateModel = PromoCalculateModel;
                    dlgViewModel.QueryThirdCoupon(ticketOrder, goodOrder, keyValueModels);
                    dlgViewModel.PaymentWayModel = paymentWayModel;
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    // On confirmation every voucher row is removed, this time matching on
                    // PaymentWayCode rather than Key. The rows are then rebuilt from the dialog's
                    // selection.
                    if (dlgViewModel.Result)
                    {
                        PaymentWayObservableModels.ToList().ForEach(x =>
                        {
                            if (x.PaymentWayCode == PaymentWayCode.抵券.ToString())
                            {
                                RemovePaymentWay(x);
                            }
                        });
                        // Rows are rebuilt only when the dialog has both a calculation with a
                        // voucher list and its own voucher collection. Otherwise the voucher rows
                        // stay removed.
                        if (dlgViewModel.PromoCalculateModel != null && dlgViewModel.PromoCalculateModel.ThirdCouponList != null && dlgViewModel.CouponObservableModels != null)
                        {
                            // Only vouchers with a count above 0 produce a row. Number carries
                            // that count, and Name carries the template name.
                            dlgViewModel.CouponObservableModels.Where(x => x.Number > 0).ToList().ForEach(x =>
                            {
                                // One row is added for each voucher template in use. Its amount is the
                                // sum of the real prices of all entries in the calculation that
                                // share that template code. For example, two entries worth 20 and
                                // 15 give one row worth 35.
                                decimal money = dlgViewModel.PromoCalculateModel.ThirdCouponList.Sum(y => y.TemplateCode == x.ThirdCouponModel.TemplateCode ? y.RealPrice : 0);
                                var paymentWayObservableModelNew = new PaymentWayObservableModel()
                                {
                                    Key = paymentWayModel.PaymentMethodCode,
                                    PaymentWayCode = paymentWayModel.PaymentMethodCode,
                                    PayCode = x.ThirdCouponModel.TemplateCode,
                                    Money = money,
                                    Name = x.ThirdCouponModel.TemplateName,
                                    Number = x.Number,
                                };
                                AddPaymentWay(paymentWayObservableModelNew);
                            });
                        }
                        // The dialog's calculation is adopted even when it is null.
                        PromoCalculateModel = dlgViewModel.PromoCalculateModel;
                    }
                }

                #endregion
                #region 优惠券付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.优惠券.ToString())
                {
                    //清空之前的非优惠券付款
                    PaymentWayObservableModels.ToList().ForEach(x =>
                    {
                        // As with vouchers, every row whose Key is not the coupon code is removed
                        // before the dialog opens.
                        if (x.Key != PaymentWayCode.优惠券.ToString())
                        {
                            RemovePaymentWay(x);
                        }
                    });
                    var dlgView = new CouponPayView();
                    var dlgViewModel = new CouponPayViewModel();
                    // AlreadyPayMoney counts only non-coupon rows. The dialog also gets the full
                    // goods and ticket carts and the current totals.
                    dlgViewModel.AlreadyPayMoney = PaymentWayObservableModels.Sum(x => (x.Key == PaymentWayCode.优惠券.ToString()) ? 0 : x.Money);
                    dlgViewModel.TotalMoney = ToTalMoney;
                    dlgViewModel.StayPayMoney = StayPayMoney;
                    dlgViewModel.TotalAlreadyPayMoney = AlreadyPayMoney;
                    dlgViewModel.PaymentViewModel = this;
                    dlgViewModel.GoodShoppingCartModelList = GoodShoppingCartModelList;
                    dlgViewModel.TicketShoppingCartModels = TicketShoppingCartModels;
                    dlgViewModel.PaymentWayModel = paymentWayModel;
                    // The dialog works on a copy. Each entry is rebuilt unchecked around the same
                    // PromoCouponInfo, so ticking boxes in the dialog does not change
                    // PromoCouponInfoObservableModels until it is confirmed. When that list is
                    // null, the dialog gets no coupon list from here.
                    if (PromoCouponInfoObservableModels != null)
                    {
                        ObservableCollection<PromoCouponInfoObservableModel> tmpPromoCouponInfoObservableModels
                            = new ObservableCollection<PromoCouponInfoObservableModel>(PromoCouponInfoObservableModels.Select(x => new PromoCouponInfoObservableModel()
                        {
                            IsChecked = false,
                            PromoCouponInfo = x.PromoCouponInfo,
                        }));

                        // Coupons from the current calculation are merged in by CouponCode, and
                        // any code already present is skipped. For example, with A and B listed
                        // and PromoCouponList holding B and C, only C is added.
                        if (PromoCalculateModel != null && PromoCalculateModel.PromoCouponList != null)
                        {
                            PromoCalculateModel.PromoCouponList.ForEach(y =>
                            {
                                // A new ToList is taken on each check, so entries added earlier in
                                // the same loop are seen. A code repeated within the source list
                                // is therefore added only once.
                                if (!tmpPromoCouponInfoObservableModels.ToList().Exists(x => x.PromoCouponInfo != null && x.PromoCouponInfo.CouponCode == y.CouponCode))
                                {
                                    tmpPromoCouponInfoObservableModels.Add(new PromoCouponInfoObservableModel()
                                    {
                                        IsChecked = false,
                                        PromoCouponInfo = y,
                                    });
                                }
                            });
                        }

                       

                        // Card ticket coupons are merged with the same CouponCode check.
                        if (PromoCalculateModel != null && PromoCalculateModel.CardTicketCouponList != null)
                        {
                            PromoCalculateModel.CardTicketCouponList.ForEach(y =>
                            {
                                if (!tmpPromoCouponInfoObservableModels.ToList().Exists(x => x.PromoCouponInfo != null && x.PromoCouponInfo.CouponCode == y.CouponCode))
                                {
                                    tmpPromoCouponInfoObservableModels.Add(new PromoCouponInfoObservableModel()
                                    {
                                        IsChecked = false,
                                        PromoCouponInfo = y,
                                    });
                                }
                            });
                        }

                        // Card goods coupons are merged last with the same CouponCode check.
                        if (PromoCalculateModel != null && PromoCalculateModel.CardGoodsCouponList != null)
                        {
                            PromoCalculateModel.CardGoodsCouponList.ForEach(y =>
                            {
                                if (!tmpPromoCouponInfoObservableModels.ToList().Exists(x => x.PromoCouponInfo != null && x.PromoCouponInfo.CouponCode == y.CouponCode))
                                {
                                    tmpPromoCouponInfoObservableModels.Add(new PromoCouponInfoObservableModel()
                                    {
                                        IsChecked = false,
                                        PromoCouponInfo = y,
                                    });
                                }
                            });
                        }
                        // An entry whose code matches a coupon row's PayCode starts checked, so
                        // the coupons already applied appear selected.
                        PaymentWayObservableModels.ToList().ForEach(y =>
                        {
                            if (y.Key == PaymentWayCode.优惠券.ToString() )
                            {
                                var coupon = tmpPromoCouponInfoObservableModels.FirstOrDefault(x => x.PromoCouponInfo.CouponCode == y.PayCode);
                                if (coupon != null)
                                {
                                    coupon.IsChecked = true;
                                }
                            }
                        });
                        dlgViewModel.PromoCouponInfoObservableModels = tmpPromoCouponInfoObservableModels;
                    }

                    // The calculation and promo amount are set whether or not the coupon list was
                    // built.
                    dlgViewModel.PromoCalculateModel = PromoCalculateModel;
                    dlgViewModel.PromoMoney = PromoMoney;
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    if (dlgViewModel.Result)
                    {
                        if (dlgViewModel.PromoCouponInfoObservableModels != null)
                        {
                            // The checked state from the dialog is copied into a new collection,
                            // which replaces PromoCouponInfoObservableModels.
                            PromoCouponInfoObservableModels = new ObservableCollection<PromoCouponInfoObservableModel>(dlgViewModel.PromoCouponInfoObservableModels.Select(x => new PromoCouponInfoObservableModel()
                            {
                                IsChecked = x.IsChecked,
                                PromoCouponInfo = x.PromoCouponInfo,
                            }));
                        }

                        // The dialog's calculation becomes current before the rows are reconciled
                        // against it.
                        PromoCalculateModel = dlgViewModel.PromoCalculateModel;

                        // If the result has no calculation or no coupon list, every coupon row is
                        // removed.
                        if (dlgViewModel.PromoCalculateModel == null || dlgViewModel.PromoCalculateModel.PromoCouponList == null)
                        {
                            PaymentWayObservableModels.ToList().ForEach(x =>
                            {
                                if (x.PaymentWayCode == PaymentWayCode.优惠券.ToString())
                                {
                                    RemovePaymentWay(x);
                                }
                            });
                        }


                        if (dlgViewModel.PromoCalculateModel != null && dlgViewModel.PromoCalculateModel.PromoCouponList != null)
                        {
                            // Any row whose PayCode matches no coupon in the result is removed.
                            // This check runs over all rows, not only coupon rows. A row is then
                            // added for each coupon in the list, with Money set to its RealPrice.
                            PaymentWayObservableModels.ToList().ForEach(x =>
                            {
                                if (!dlgViewModel.PromoCalculateModel.PromoCouponList.Exists(y => y.CouponCode == x.PayCode))
                                {
                                    RemovePaymentWay(x);
                                }
                            });
                            dlgViewModel.PromoCalculateModel.PromoCouponList.ForEach(x =>
                            {
                                // The name keeps the first seven characters of the coupon name,
                                // adding an ellipsis when the name is longer. A space and the code
                                // passed through StringHelper.CoverWithChar follow. "Popcorn"
                                // stays whole at exactly seven characters, while "Popcorn Combo"
                                // becomes "Popcorn...". CouponApply records the coupon's
                                // ConcreteProductType.
                                var paymentWayObservableModelNew = new PaymentWayObservableModel()
                                {
                                    Key = paymentWayModel.PaymentMethodCode,
                                    PaymentWayCode = paymentWayModel.PaymentMethodCode,
                                    PayCode = x.CouponCode,
                                    Money = x.RealPrice,
                                    Name = (x.CouponName.Length > 7 ? x.CouponName.Substring(0, 7) + "..." : x.CouponName) + " " + StringHelper.CoverWithChar(x.CouponCode, 4, 4, '*'),
                                    Number = 1,
                                    CouponApply = x.ConcreteProductType
                                };
                                AddPaymentWay(paymentWayObservableModelNew);
                            });
                        }
                    }
                }
                #endregion

                #region 第三方付款渠道付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.微信.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.支付宝.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.银联钱包.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.百度钱包.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.京东钱包.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.拉卡拉.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.Alipay.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.AlipayScan.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.WechatPayMicro.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.WechatPayScan.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.EpayMicro.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.EpayScan.ToString())
                {
                    // saleMode picks the QR scene from the carts. Tickets and goods together give
                    // TicketAndGood, tickets only give TicketNoCinema, and goods only give Good.
                    // Two empty or null carts leave 0.
                    int saleMode = 0;
                    if (DisplayGoodShoppingCartModelList != null && DisplayGoodShoppingCartModelList.Count > 0
                        && TicketShoppingCartModels != null && TicketShoppingCartModels.Count > 0)
                    {
                        saleMode = (int)ShowQrCodeScene.TicketAndGood;
                    }
                    else if (TicketShoppingCartModels != null && TicketShoppingCartModels.Count > 0)
                    {
                        saleMode = (int)ShowQrCodeScene.TicketNoCinema;
                    }
                    else if(DisplayGoodShoppingCartModelList != null && DisplayGoodShoppingCartModelList.Count > 0)
                    {
                        saleMode = (int)ShowQrCodeScene.Good;
                    }

                    // Each wallet code is mapped onto the type value that the QR payment view
                    // expects (QrCodeScanType): 0 Alipay, 1 WeChat, 3 Suning.
                    int payType = 0;
                    if (paymentWayModel.PaymentMethodCode == PaymentWayCode.微信.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.WechatPayMicro.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.WechatPayScan.ToString())
                    {
                        payType = (int)QrCodeScanType.WeChatPay;
                    }
                    else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.支付宝.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.Alipay.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.AlipayScan.ToString())
                    {
                        payType = (int)QrCodeScanType.AliPay;
                    }
                    else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.银联钱包.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.百度钱包.ToString())
                    {
                        payType = 1;
                    }
                    else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.京东钱包.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.拉卡拉.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.EpayMicro.ToString()
                        || paymentWayModel.PaymentMethodCode == PaymentWayCode.EpayScan.ToString())
                    {
                        payType = 3;
                    }

                    //弹出二维码付款页面
                    var model = Container.GetExportedValue<IPayModule>().ShowQrCodePayView(payType, saleMode, StayPayMoney);
                    if (model == null)
                    {
                        return;
                    }
                    // Code, name, PayCode and PaymentConfigId come from the model the QR view
                    // returned, not from the pressed method. Money is the full amount that was
                    // due.
                    paymentWayObservableModel = new PaymentWayObservableModel()
                    {
                        Key = model.PaymentMethodCode,
                        PayCode = model.PayCode,
                        PaymentWayCode = model.PaymentMethodCode,
                        Money = StayPayMoney,
                        Name = model.PaymentMethodName,
                        PaymentConfigId = model.PaymentConfigId,
                        Number = 1
                    };
                    AddPaymentWay(paymentWayObservableModel);
                    bool result = false;
                    // The row is already added by this point, so when another task holds IsBusy
                    // the row stays and no submission starts.
                    if (IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // The flag is cleared before submission and read again in the finally
                            // block once submission has ended.
                            _isChangeBarPay = false;
                            result = SubmitOrder(null, PromoCalculateModel);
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
                        finally
                        {
                            IsBusy = false;
                            // IsBusy is released before the recursive call, so the re-entered
                            // OnCommonPayCommand is not dropped by its IsBusy check. If
                            // _isChangeBarPay is true by then, the whole flow restarts with the
                            // same payment method after the failed row was removed.
                            if (!result)
                            {
                                RemovePaymentWay(paymentWayObservableModel);
                            }
                            if (_isChangeBarPay)
                            {
                                OnCommonPayCommand(paymentWayModel);
                            }
                        }
                    });
                    return;
                }
                #endregion

                #region 银行卡付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.银行卡.ToString())
                {
                    // The bank card dialog starts at the full amount due. Only a positive
                    // confirmed amount adds a row.
                    var dlgView = new CommonPaymentWayView();
                    var dlgViewModel = new CommonPaymentWayViewModel()
                    {
                        ReceivableMoney = StayPayMoney,
                        PayMoney = StayPayMoney,
                        PaymentMethodName = paymentWayModel.PaymentMethodName,
                        PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                    };
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    if (dlgViewModel.ConfirmPayMoney > 0)
                    {
                        paymentWayObservableModel = new PaymentWayObservableModel()
                        {
                            Key = paymentWayModel.PaymentMethodCode,
                            PaymentWayCode = paymentWayModel.PaymentMethodCode,
                            Money = dlgViewModel.ConfirmPayMoney,
                            Name = paymentWayModel.PaymentMethodName,
                            Number = 1
                        };
                        AddPaymentWay(paymentWayObservableModel);
                        // Unlike cash, subsidy and arrears, submission starts at once, whether or
                        // not the confirmed amount covers everything due.
                        bool result = false;
                        if (IsBusy)
                        {
                            return;
                        }
                        IsBusy = true;
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                result = SubmitOrder(null, PromoCalculateModel);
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
                            finally
                            {
                                IsBusy = false;
                                if (!result)
                                {
                                    RemovePaymentWay(paymentWayObservableModel);
                                }
                            }
                        });
                        return;
                    }

                }
                #endregion

                #region 招待券付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.招待.ToString())
                {
                    // The hospitality dialog shows a ticket part or a goods part only for carts
                    // that have entries.
                    var dlgView = new EntertainPayView();
                    var dlgViewModel = new EntertainPayViewModel();
                    dlgViewModel.IsShowTicket = TicketShoppingCartModels != null &&
                                                TicketShoppingCartModels.Count > 0;
                    dlgViewModel.IsShowGood = DisplayGoodShoppingCartModelList != null &&
                                              DisplayGoodShoppingCartModelList.Count > 0;
                    dlgView.DataContext = dlgViewModel;
                    IsBusy = true;
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // A fresh calculation is requested with the card info only. If it
                            // yields null, the branch stops quietly and finally clears IsBusy.
                            PromoCalculateModel promoCalculateInfoModel = PromoCalculate(null, CardInfoModel);
                            if (promoCalculateInfoModel == null)
                            {
                                return;
                            }
                            else
                            {
                                dlgViewModel.PromoCalculateModel = promoCalculateInfoModel;
                                // The dialog is opened from the pool thread through the UI
                                // dispatcher. Invoke blocks until it closes, so Result is final
                                // when read.
                                DispatcherHelper.UIDispatcher.Invoke(() =>
                                {
                                    dlgView.ShowStandardDialog();
                                });
                                if (dlgViewModel.Result)
                                {
                                    // On confirmation the order is submitted with an explicit
                                    // single hospitality payment for the calculation's
                                    // RemainPrice, together with that calculation, outside the row
                                    // list. No row is added, so nothing needs removing afterwards.
                                    SubmitOrder(new List<PaymentWayModel>
                                    {
                                        new PaymentWayModel
                                        {
                                            PayAmount = promoCalculateInfoModel.RemainPrice,
                                            PaymentMethodCode = PaymentWayCode.招待.ToString(),
                                            PaymentMethodName = ResourceHelper.ToResourceString("招待"),
                                        }
                                    },
                                                 promoCalculateInfoModel);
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
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                }
                #endregion

                #region UMSPOS付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.UMP借记卡.ToString() || paymentWayModel.PaymentMethodCode == PaymentWayCode.UMP贷记卡.ToString())
                {
                    // Debit and credit cards are both paid on the terminal by card, type 1 (type 0
                    // is QR). The same type value is used again if the charge has to be revoked.
                    int type = 1;
                    // The terminal view charges the whole amount due. A null result ends the
                    // branch with no message, and an unsuccessful result shows the terminal's
                    // message.
                    PosPayResultModel umsPayResultModel = Container.GetExportedValue<IPayModule>().ShowUmsPosPayView(StayPayMoney, type, paymentWayModel.PaymentMethodName);
                    if (umsPayResultModel != null)
                    {
                        if (umsPayResultModel.IsSuccess)
                        {
                            // The terminal's UUID becomes the row's PayCode, and the pressed
                            // method supplies PaymentConfigId.
                            paymentWayObservableModel = new PaymentWayObservableModel()
                            {
                                Key = paymentWayModel.PaymentMethodCode,
                                PayCode = umsPayResultModel.UUID,
                                PaymentWayCode = paymentWayModel.PaymentMethodCode,
                                Money = StayPayMoney,
                                Name = paymentWayModel.PaymentMethodName,
                                PaymentConfigId = paymentWayModel.PaymentConfigId,
                                Number = 1
                            };
                            AddPaymentWay(paymentWayObservableModel);
                            // The trace is copied into a local before the task starts, because the
                            // finally block needs it to reverse the card charge if the order is
                            // not submitted.
                            string trace = umsPayResultModel.Trace; 
                            bool result = false;
                            if (IsBusy)
                            {
                                return;
                            }
                            IsBusy = true;
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    result = SubmitOrder(null, PromoCalculateModel);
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
                                finally
                                {
                                    IsBusy = false;
                                    if (!result)
                                    {
                                        // This finally runs on a pool thread, so the revoke view
                                        // is opened on the UI thread. It opens only when the
                                        // terminal returned a non-blank trace, and the row is
                                        // removed in either case.
                                        if (!string.IsNullOrWhiteSpace(trace))
                                        {
                                            DispatcherHelper.UIDispatcher.Invoke(() =>
                                            {
                                                Container.GetExportedValue<IPayModule>().ShowUmsPosRevokeView(type,trace);
                                            });
                                        }
                                        RemovePaymentWay(paymentWayObservableModel);
                                    }
                                }
                            });
                            return;
                        }
                        else
                        {
                            LantatoDialog.ShowMessage(umsPayResultModel.Message);
                        }
                    }
                }
                #endregion

                #region 拉卡拉付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.拉卡拉电子现金.ToString() || paymentWayModel.PaymentMethodCode == PaymentWayCode.拉卡拉借记贷记联合.ToString())
                {
                    // The combined debit and credit method is a card payment, type 1, and electronic
                    // cash goes as type 0, the same meaning as in the UMS branch.
                    int type = paymentWayModel.PaymentMethodCode == PaymentWayCode.拉卡拉借记贷记联合.ToString() ? 1 : 0;
                    // The flow matches the UMS branch, but the terminal's OrderId is used for
                    // revoking. The same type value goes to both the charge and the revoke.
                    PosPayResultModel lakalaPayModel = Container.GetExportedValue<IPayModule>().ShowLakalaPosPayView(StayPayMoney, type, paymentWayModel.PaymentMethodName);
                    if (lakalaPayModel != null)
                    {
                        if (lakalaPayModel.IsSuccess)
                        {
                            // The terminal's PaymentType is stored in the row's QrCode field.
                            paymentWayObservableModel = new PaymentWayObservableModel()
                            {
                                Key = paymentWayModel.PaymentMethodCode,
                                PayCode = lakalaPayModel.UUID,
                                PaymentWayCode = paymentWayModel.PaymentMethodCode,
                                Money = StayPayMoney,
                                Name = paymentWayModel.PaymentMethodName,
                                PaymentConfigId = paymentWayModel.PaymentConfigId,
                                Number = 1,
                                QrCode = lakalaPayModel.PaymentType
                            };
                            AddPaymentWay(paymentWayObservableModel);
                            // The order id is copied before the task starts so the finally block
                            // can still revoke with it.
                            string orderId = lakalaPayModel.OrderId; 
                            bool result = false;
                            if (IsBusy)
                            {
                                return;
                            }
                            IsBusy = true;
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    result = SubmitOrder(null, PromoCalculateModel);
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
                                finally
                                {
                                    IsBusy = false;
                                    if (!result)
                                    {
                                        // Revoke is attempted only with a non-blank order id, on
                                        // the UI thread. The row comes out either way.
                                        if (!string.IsNullOrWhiteSpace(orderId))
                                        {
                                            DispatcherHelper.UIDispatcher.Invoke(() =>
                                            {
                                                Container.GetExportedValue<IPayModule>().ShowLakalaPosRevokeView(type, orderId);
                                            });
                                        }
                                        RemovePaymentWay(paymentWayObservableModel);
                                    }
                                }
                            });
                            return;
                        }
                        else
                        {
                            LantatoDialog.ShowMessage(lakalaPayModel.Message);
                        }
                    }
                }
                #endregion

                #region 自定义付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.自定义.ToString())
                {
                    // When CustomPays fails the IsNotNullOrEmpty check, a message is shown and no
                    // dialog opens.
                    if (!paymentWayModel.CustomPays.IsNotNullOrEmpty())
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("自定义付款方式配置为空"));
                        return;
                    }

                    var customViewModel = new CustomPaymentWayViewModel(this.StayPayMoney, paymentWayModel.CustomPays);
                    var dlgView = new CustomPaymentWayView()
                    {
                        DataContext = customViewModel
                    };
                    dlgView.ShowStandardDialog();

                    // The branch stops on cancel, on a negative amount, or when no custom method
                    // was chosen. An amount of 0 passes all three checks, so it is added and
                    // submitted.
                    if (!customViewModel.Result)
                    {
                        return;
                    }

                    if (customViewModel.ConfirmPayMoney < 0)
                    {
                        return;
                    }

                    if (customViewModel.SelectCustomPay == null)
                    {
                        return;
                    }

                    // The chosen custom method's id goes into PayCode and its name into
                    // CustomPaymentName.
                    paymentWayObservableModel = new PaymentWayObservableModel()
                    {
                        Key = paymentWayModel.PaymentMethodCode,
                        PaymentWayCode = paymentWayModel.PaymentMethodCode,
                        Money = customViewModel.ConfirmPayMoney,
                        Name = paymentWayModel.PaymentMethodName,
                        Number = 1,
                        PayCode = customViewModel.SelectCustomPay.CustomPayId,
                        CustomPaymentName = customViewModel.SelectCustomPay.CustomPayName,
                    };
                    AddPaymentWay(paymentWayObservableModel);

                    // As with bank cards, submission starts at once without checking the amount
                    // still due.
                    bool result = false;
                    if (IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            result = SubmitOrder(null, PromoCalculateModel);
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
                        finally
                        {
                            IsBusy = false;
                            if (!result)
                            {
                                RemovePaymentWay(paymentWayObservableModel);
                            }
                        }
                    });

                    return;
                }

                #endregion

                #region 挂账付款
                else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.挂账.ToString())
                {
                    // Arrears takes the whole amount due. The dialog only chooses the account,
                    // whose key becomes PayCode.
                    var dlgView = new ArrearsPayView();
                    var dlgViewModel = new ArrearsPayViewModel()
                    {
                        ReceivableMoney = StayPayMoney,
                    };
                    dlgView.DataContext = dlgViewModel;
                    dlgView.ShowStandardDialog();
                    if (dlgViewModel.Result)
                    {
                        paymentWayObservableModel = new PaymentWayObservableModel()
                        {
                            Key = paymentWayModel.PaymentMethodCode,
                            PaymentWayCode = paymentWayModel.PaymentMethodCode,
                            Money = StayPayMoney,
                            Name = paymentWayModel.PaymentMethodName,
                            Number = 1,
                            PayCode = dlgViewModel.SelectedArrear.Key
                        };
                        AddPaymentWay(paymentWayObservableModel);
                        // Submission runs only when nothing is left due after the row is added. A
                        // false or failed submission removes the row again.
                        if (StayPayMoney == 0)
                        {
                            if (IsBusy)
                            {
                                return;
                            }
                            IsBusy = true;
                            bool result = false;
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    result = SubmitOrder(null, PromoCalculateModel);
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
                                finally
                                {
                                    IsBusy = false;
                                    if (!result)
                                    {
                                        RemovePaymentWay(paymentWayObservableModel);
                                    }
                                }
                            });
                        }
                    }
                }
                #endregion
            });
        }


    }
}

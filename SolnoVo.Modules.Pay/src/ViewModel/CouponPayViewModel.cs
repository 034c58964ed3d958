/*
 * Runs a coupon payment dialog. The user types coupon codes or ticks coupons in a list, and each
 * change sends the full set of checked codes to PaymentViewModel.PromoCalculate. The returned
 * PromoCalculateModel then rebuilds the coupon list and the money totals. The chain runs
 * PromoCalculateModel, then CountCouponMoney, then CouponMoney, then TotalAlreadyPayMoney and
 * StayPayMoney; StayPayMoney decides the confirm button text, and IsOverPay decides whether
 * Confirm is enabled. PaymentViewModel, PaymentWayModel, TotalMoney, AlreadyPayMoney and the cart
 * collections must be assigned before the commands run. Server calls run on background tasks and
 * set IsBusy while they work.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Modules.Pay.View;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class CouponPayViewModel : LantatoViewModelBase
    {

        /// <summary>
        /// StayPayMoney starts at 0 and its setter only relabels the button when the value changes,
        /// so the initial text must be the zero-balance label.
        /// </summary>
        private string _confirmButtonContent = ResourceHelper.ToResourceString("下单出票");

        #region Properties

        /// <summary>
        /// A new RelayCommand is built on every get. Its CanExecute is re-read when
        /// CountCouponMoney invalidates the command requery on the UI thread.
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        public ICommand QueryCommand
        {
            get { return new RelayCommand(OnQueryCommand, OnCanQueryCommand); }
        }

        /// <summary>
        /// Query is enabled only when a non-whitespace code has been typed.
        /// </summary>
        private bool OnCanQueryCommand()
        {
            return !string.IsNullOrWhiteSpace(CouponCode);
        }

        /// <summary>
        /// Looks up the typed code through the data service on the calling thread. A null or empty
        /// result shows a message and stops. Only the first returned coupon is used.
        /// </summary>
        private void OnQueryCommand()
        {
            var promoCouponInfos =
                Container.GetExportedValue<IDataService>().QueryCouponInfoList(new List<string>() { CouponCode });
            if (promoCouponInfos == null || promoCouponInfos.Count == 0)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("券码不存在"));
                return;
            }

            var promoCouponInfo = promoCouponInfos.First();

            // The apply type comes from the coupon's ProductType. For a general coupon SelectType
            // decides it instead, and a result of 0 (dialog not chosen or empty cart) aborts the
            // query.
            var applyType = promoCouponInfo.ProductType;
            //如果是通用券，那么让用户选择

            if (promoCouponInfo.ProductType == (int)CouponApplyType./*通用券*/GeneralCoupon)
            {
                applyType = SelectType();
                if (applyType == 0)
                {
                    return;
                }
            }

            IsBusy = true;

            // The request carries every coupon that is already checked plus the new code, because
            // PromoCalculate recalculates the whole set rather than adding one coupon to it.
            var couponCodes = new List<KeyValueModel<string, int>>();
            if (PromoCouponInfoObservableModels != null)
            {
                couponCodes =
                   PromoCouponInfoObservableModels.Where(x => x.IsChecked)
                       .Select(x => new KeyValueModel<string, int>() { Key = x.PromoCouponInfo.CouponCode, Value = x.PromoCouponInfo.ConcreteProductType })
                       .ToList();     //还包含已经选中的
            }

            couponCodes.Add(new KeyValueModel<string, int>() { Key = CouponCode, Value = applyType });

            // QueryCouponMoney runs off the UI thread. The input box is cleared only on success,
            // so a rejected code stays visible for correction, and finally always releases IsBusy.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var result = QueryCouponMoney(couponCodes.Distinct().ToList());
                    if (result)
                    {
                        CouponCode = "";
                    }
                }
                catch (ApiException exp)
                {
                    LantatoDialog.ShowApiMessage(exp);
                }
                catch (Exception exp)
                {
                    LantatoDialog.ShowExceptionMessage(exp);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Returns a CouponApplyType value, or 0. With both goods and tickets in the cart, the
        /// choice dialog is shown through the UI dispatcher; Invoke blocks the caller until the
        /// delegate finishes, and applyType keeps 0 if the user picks nothing. With only tickets
        /// the result is CouponForTicket, with only goods CouponForProduct, and with an empty cart
        /// 0.
        /// </summary>
        private int SelectType()
        {
            var applyType = 0;
            if (GoodShoppingCartModelList.IsNotNullOrEmpty() && TicketShoppingCartModels.IsNotNullOrEmpty())
            {
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    var win = new CouponPaySelectTypeView();
                    var viewModel = new CouponPaySelectTypeViewModel();
                    win.DataContext = viewModel;
                    win.ShowStandardDialog();
                    if (viewModel.SelectedType != 0)
                    {
                        applyType = viewModel.SelectedType;
                    }
                }));
            }
            else if (TicketShoppingCartModels.IsNotNullOrEmpty())
            {
                applyType = (int)CouponApplyType.CouponForTicket;
            }
            else if (GoodShoppingCartModelList.IsNotNullOrEmpty())
            {
                applyType = (int)CouponApplyType.CouponForProduct;
            }

            return applyType;
        }

        /// <summary>
        /// Confirm is disabled while coupons overpay the order, or while no coupon list exists or
        /// it is empty.
        /// </summary>
        private bool OnCanConfirmCommand()
        {
            if (IsOverPay)
            {
                return false;
            }

            //不能没有数据
            if (PromoCouponInfoObservableModels == null || PromoCouponInfoObservableModels.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A busy check runs first so a confirm cannot overlap a running calculation. The marketing
        /// promotion selection in PaymentViewModel is then replaced by an empty activity code with
        /// UserType 1.
        /// </summary>
        private void OnConfirmCommand()
        {
            if (IsBusy)
            {
                return;
            }
            //设置营销优惠为空
            PaymentViewModel.SelectedMarketingPromotionInfo = new PromoCalculateModel.PrevilegeInfo()
            {
                ActivityCode = "",
                UserType = 1
            };
            // When nothing remains to pay, the order is submitted here with the coupons as the
            // whole payment. Otherwise the dialog closes with Result true and no submission, and
            // the amount still owed is left to the caller.
            if (StayPayMoney == 0)
            {
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        var paymentWayModels = new List<PaymentWayModel>();
                        // Builds one payment line per coupon in the server's PromoCouponList. Each
                        // line takes the dialog's payment method code and name, the coupon's
                        // RealPrice as the amount, the coupon code as PayCode, and its
                        // ConcreteProductType as CouponApply.
                        PromoCalculateModel.PromoCouponList.ForEach(x =>
                        {
                            var paymentWay = new PaymentWayModel()
                            {
                                PaymentMethodCode = PaymentWayModel.PaymentMethodCode,
                                PaymentMethodName = PaymentWayModel.PaymentMethodName,
                                PayAmount = x.RealPrice,
                                PayCode = x.CouponCode,
                                CouponApply = x.ConcreteProductType
                            };
                            paymentWayModels.Add(paymentWay);
                        });

                        var result = PaymentViewModel.SubmitOrder(paymentWayModels, PromoCalculateModel);
                        // The window closes only when SubmitOrder reports success. Errors are
                        // shown, non-API errors are also logged, and the dialog stays open.
                        if (result)
                        {
                            CloseWindow();
                        }
                    }
                    catch (ApiException exp)
                    {
                        LantatoDialog.ShowApiMessage(exp);
                    }
                    catch (Exception exp)
                    {
                        LantatoDialog.ShowExceptionMessage(exp);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
            else
            {
                // Result is true only on this path, where the dialog closes with money still owed.
                Result = true;
                CloseWindow();
            }
        }

        /// <summary>
        /// The handler treats obj.IsChecked as the state after the user's toggle, and flips it back
        /// to undo that toggle.
        /// </summary>
        public ICommand CheckCommand
        {
            get { return new RelayCommand<PromoCouponInfoObservableModel>(OnCheckCommand, OnCanCheckCommand); }
        }

        private bool OnCanCheckCommand(PromoCouponInfoObservableModel arg)
        {
            return true;
        }

        /// <summary>
        /// Collects every checked coupon, which includes obj when it was just ticked and leaves it
        /// out when it was just unticked, so the recalculation drops it. SelectType is called from
        /// this background task and shows its dialog through the dispatcher.
        /// </summary>
        private void OnCheckCommand(PromoCouponInfoObservableModel obj)
        {
            Task.Factory.StartNew(() =>
            {
                var couponCodes = new List<KeyValueModel<string, int>>();
                if (PromoCouponInfoObservableModels != null)
                {
                    couponCodes =
                       PromoCouponInfoObservableModels.Where(x => x.IsChecked)
                           .Select(x => new KeyValueModel<string, int>() { Key = x.PromoCouponInfo.CouponCode, Value = x.PromoCouponInfo.ConcreteProductType })
                           .ToList();     //还包含已经选中的

                    //如果是通用券，那么让用户选择
                    var applyType = 0;
                    // Only a general coupon that was just ticked needs a type. Cancelling reverts
                    // the tick, and a chosen type overrides that coupon's stored
                    // ConcreteProductType in the request.
                    if (obj.PromoCouponInfo.ProductType == (int)CouponApplyType.GeneralCoupon && obj.IsChecked)
                    {
                        applyType = SelectType();
                        if (applyType == 0)
                        {
                            obj.IsChecked = !obj.IsChecked;
                            return;
                        }
                        couponCodes.First(x => x.Key == obj.PromoCouponInfo.CouponCode).Value = applyType;
                    }
                }
                IsBusy = true;
                // If the server rejects the new set, the toggle is reverted. For example,
                // unticking B among checked A and B sends [A], and a failure re-checks B.
                var result = QueryCouponMoney(couponCodes);
                if (!result)
                {
                    obj.IsChecked = !obj.IsChecked;
                }
            });
        }

        /// <summary>
        /// Recalculates promotions for the given codes with the card info from PaymentViewModel.
        /// Assigning the result to PromoCalculateModel drives the whole list and total refresh.
        /// Errors are shown, non-API errors are logged, and false is returned. The finally block
        /// clears IsBusy, which callers that set IsBusy beforehand rely on.
        /// </summary>
        public bool QueryCouponMoney(List<KeyValueModel<string, int>> couponCodes)
        {
            try
            {
                var promoCalculate = PaymentViewModel.PromoCalculate(couponCodes,
                    PaymentViewModel.CardInfoModel, null, null, null);
                PromoCalculateModel = promoCalculate;
                return true;
            }
            catch (ApiException exp)
            {
                LantatoDialog.ShowApiMessage(exp);
                return false;
            }
            catch (Exception exp)
            {
                LantatoDialog.ShowExceptionMessage(exp);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private ObservableCollection<PromoCouponInfoObservableModel> _promoCouponInfoObservableModels;

        private decimal _totalMoney;
        private decimal _couponMoney;
        private string _couponCode;
        private PromoCalculateModel _promoCalculateModel;
        private bool _isAllChecked;
        private decimal _promoMoney;
        private decimal _alreadyPayMoney;
        private decimal _stayPayMoney;
        private decimal _totalAlreadyPayMoney;
        private bool _isOverPay;

        public string CouponCode
        {
            get
            {
                return _couponCode;
            }
            set
            {
                if (_couponCode != value)
                {
                    _couponCode = value;
                    RaisePropertyChanged(() => CouponCode);
                }
            }
        }

        /// <summary>
        /// 全选的
        /// </summary>
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            // Only a real change runs AllCheckedChanged. SetAllChecked and the failure path in
            // AllCheckedChanged write the backing field directly so that syncing the header does
            // not start another recalculation.
            set
            {
                if (_isAllChecked != value)
                {
                    _isAllChecked = value;
                    RaisePropertyChanged(() => IsAllChecked);
                    AllCheckedChanged();
                }
            }
        }

        /// <summary>
        /// 购物车的商品
        /// </summary>
        public ObservableCollection<GoodShoppingCartModel> GoodShoppingCartModelList { get; set; }
        /// <summary>
        /// 购物车的门票
        /// </summary>
        public ObservableCollection<TicketShoppingCartModel> TicketShoppingCartModels { get; set; }

        /// <summary>
        /// Read by the opener after the window closes.
        /// </summary>
        public bool Result { get; set; }

        #region 计算相关属性

        /// <summary>
        /// 订单所有价格，注意这个只能初始化时赋值，其他地方不应该修改它
        /// </summary>
        public decimal TotalMoney
        {
            get { return _totalMoney; }
            set
            {
                if (_totalMoney != value)
                {
                    _totalMoney = value;
                    RaisePropertyChanged(() => TotalMoney);
                }
            }
        }

        /// <summary>
        /// 已经使用的优惠券的金额
        /// </summary>
        public decimal CouponMoney
        {
            get { return _couponMoney; }

            // This setter has no equality check, so every assignment recomputes the dependent
            // totals. Example: TotalMoney 100, AlreadyPayMoney 20, coupons 30 and PromoMoney 10
            // give TotalAlreadyPayMoney 50 and StayPayMoney 100 - 50 - 10 = 40.
            set
            {
                _couponMoney = value;
                RaisePropertyChanged(() => CouponMoney);

                //总计支付 = 已支付+券金额
                //支付 = 购物车物品 - 总计支付 - 促销金额
                TotalAlreadyPayMoney = AlreadyPayMoney + _couponMoney;
                StayPayMoney = TotalMoney - TotalAlreadyPayMoney - PromoMoney;
            }
        }

        /// <summary>
        /// 返回服务器端计算的促销金额，这个还无法准确计算
        /// </summary>
        public PromoCalculateModel PromoCalculateModel
        {
            get { return _promoCalculateModel; }
            // IsOverPay is reset first and recomputed by CountCouponMoney at the end. A null model
            // leaves PromoMoney and the list unchanged but still triggers the recount.
            set
            {
                _promoCalculateModel = value;
                IsOverPay = false;
                if (_promoCalculateModel != null)
                {
                    if (_promoCalculateModel.PromoCouponList != null && _promoCalculateModel.PromoCouponList.Count > 0)
                    {
                        // List edits run on the UI thread because this setter is reached from
                        // background tasks. Codes the server returned that are new are inserted at
                        // the top as checked. Existing entries are re-checked and take the
                        // server's data. Entries the server did not return keep their current
                        // check state.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                        {
                            if (PromoCouponInfoObservableModels == null)
                            {
                                PromoCouponInfoObservableModels =
                                    new ObservableCollection<PromoCouponInfoObservableModel>();
                            }
                            PromoCalculateModel.PromoCouponList.ForEach(x =>
                            {
                                var temp = PromoCouponInfoObservableModels.FirstOrDefault(y => y.PromoCouponInfo.CouponCode == x.CouponCode);
                                if (temp == null)
                                {
                                    PromoCouponInfoObservableModels.Insert(0, new PromoCouponInfoObservableModel() { IsChecked = true, PromoCouponInfo = x });
                                }
                                else
                                {
                                    temp.IsChecked = true;
                                    temp.PromoCouponInfo = x;
                                    temp.PromoCouponInfo.RealPrice = x.RealPrice;
                                }
                            });
                        }));
                    }

                    // PromoMoney is the sum of the goods promotion, the ticket promotion and the
                    // ticket service fee from the server.
                    PromoMoney = _promoCalculateModel.PromoGoodsPrice + _promoCalculateModel.PromoTicketPrice + _promoCalculateModel.PromoTicketServerFee;
                }

                // The PromoMoney setter recounts only when its value changes, so this call makes
                // sure the new coupon prices are counted even when PromoMoney is unchanged.
                CountCouponMoney();

                RaisePropertyChanged(() => PromoCalculateModel);
            }
        }
        /// <summary>
        /// 计算是否超出支付
        /// </summary>
        public bool IsOverPay
        {
            get { return _isOverPay; }
            set
            {
                if (_isOverPay != value)
                {
                    _isOverPay = value;
                    RaisePropertyChanged(() => IsOverPay);
                }
            }
        }
        /// <summary>
        /// 营销优惠 + 电子支付的相关信息需要从这里返回
        /// </summary>
        public PaymentViewModel PaymentViewModel { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public PaymentWayModel PaymentWayModel { get; set; }

        /// <summary>
        /// 输入券码查询的列表
        /// </summary>
        public ObservableCollection<PromoCouponInfoObservableModel> PromoCouponInfoObservableModels
        {
            get
            {
                return _promoCouponInfoObservableModels;
            }

            set
            {
                // Replacing the list recounts the coupon money at once, with no equality check.
                _promoCouponInfoObservableModels = value;
                RaisePropertyChanged(() => PromoCouponInfoObservableModels);

                CountCouponMoney();
            }
        }

        /// <summary>
        /// 优惠券抵扣的总金额，这里直接显示服务器端的金额即可，在已支付计算处修改。
        /// </summary>
        public decimal PromoMoney
        {
            get { return _promoMoney; }

            set
            {
                if (_promoMoney != value)
                {
                    _promoMoney = value;
                    RaisePropertyChanged(() => PromoMoney);

                    CountCouponMoney();
                }
            }
        }

        /// <summary>
        /// 已经支付的金额
        /// </summary>
        public decimal AlreadyPayMoney
        {
            get { return _alreadyPayMoney; }

            set
            {
                if (_alreadyPayMoney != value)
                {
                    _alreadyPayMoney = value;
                    RaisePropertyChanged(() => AlreadyPayMoney);
                }
            }
        }

        /// <summary>
        /// 已支付总价 = 券+已支付
        /// </summary>
        public decimal TotalAlreadyPayMoney
        {
            get { return _totalAlreadyPayMoney; }

            set
            {
                if (_totalAlreadyPayMoney != value)
                {
                    _totalAlreadyPayMoney = value;
                    RaisePropertyChanged(() => TotalAlreadyPayMoney);
                }
            }
        }

        /// <summary>
        /// 还需要支付的金额
        /// </summary>
        public decimal StayPayMoney
        {
            get { return _stayPayMoney; }

            set
            {
                // The button reads the order-and-issue label when exactly 0 remains, and the plain
                // confirm label for any other amount, negative ones included.
                if (_stayPayMoney != value)
                {
                    _stayPayMoney = value;
                    RaisePropertyChanged(() => StayPayMoney);

                    //支付总价是0按钮确认修改成“下单出票”
                    if (_stayPayMoney == 0)
                    {
                        ConfirmButtonContent = ResourceHelper.ToResourceString("下单出票");
                    }
                    else
                    {
                        ConfirmButtonContent = ResourceHelper.ToResourceString("确认");
                    }
                }
            }
        }

        /// <summary>
        /// 确认按钮的内容
        /// </summary>
        public string ConfirmButtonContent
        {
            get { return _confirmButtonContent; }

            set
            {
                if (_confirmButtonContent != value)
                {
                    _confirmButtonContent = value;
                    RaisePropertyChanged(() => ConfirmButtonContent);
                }
            }
        }

        /// <summary>
        /// Sets CouponMoney to 0 first, which makes StayPayMoney briefly reflect no coupons, then
        /// to the sum of RealPrice over the checked coupons. IsOverPay is set only when a coupon
        /// list exists. It becomes true when the server model has a TicketPromotionList and either
        /// a ticket promotion price is negative or StayPayMoney is below 0. For example, TotalMoney
        /// 100 with 120 in coupons gives StayPayMoney -20, which disables Confirm. The final
        /// requery invalidation makes WPF re-evaluate CanExecute.
        /// </summary>
        private void CountCouponMoney()
        {
            CouponMoney = 0;
            if (PromoCouponInfoObservableModels != null)
            {
                //计算优惠券金额
                CouponMoney = PromoCouponInfoObservableModels.Where(x => x.IsChecked)
                    .Sum(x => x.PromoCouponInfo.RealPrice);
                //计算是否超出支付
                if (_promoCalculateModel != null && _promoCalculateModel.TicketPromotionList != null
                    && (_promoCalculateModel.TicketPromotionList.Exists(x =>
                        x.PromoTicketPrice < 0)
                        || StayPayMoney < 0))
                {
                    IsOverPay = true;
                }
                else
                {
                    IsOverPay = false;
                }
            }
            DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
        }

        #endregion

        #endregion

        #region Command

        /// <summary>
        /// Syncs the header checkbox with the items without running AllCheckedChanged. A mixed
        /// state leaves it unchanged. For an empty list both All checks pass, so it is set true and
        /// then false.
        /// </summary>
        private void SetAllChecked()
        {
            if (PromoCouponInfoObservableModels == null)
            {
                return;
            }
            if (PromoCouponInfoObservableModels.All(x => x.IsChecked))
            {
                _isAllChecked = true;
                RaisePropertyChanged(() => IsAllChecked);
            }
            if (PromoCouponInfoObservableModels.All(x => !x.IsChecked))
            {
                _isAllChecked = false;
                RaisePropertyChanged(() => IsAllChecked);
            }
        }

        /// <summary>
        /// Checking all sends every listed coupon with its stored ConcreteProductType, with no
        /// SelectType prompt. Unchecking all sends an empty list, so the server recalculates with
        /// no coupons.
        /// </summary>
        private void AllCheckedChanged()
        {
            if (PromoCouponInfoObservableModels == null)
            {
                return;
            }

            var list = new List<KeyValueModel<string, int>>();
            if (IsAllChecked)
            {
                list = PromoCouponInfoObservableModels
                    .Select(x => new KeyValueModel<string, int>()
                    {
                        Key = x.PromoCouponInfo.CouponCode,
                        Value = x.PromoCouponInfo.ConcreteProductType
                    })
                    .ToList();
            }
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                if (QueryCouponMoney(list))
                {
                    // On success every item's check state is set to match the header, which also
                    // clears all of them when unchecking. The money is then recounted from those
                    // new states.
                    PromoCouponInfoObservableModels.ToList().ForEach(x => x.IsChecked = IsAllChecked);
                    CountCouponMoney();
                }
                else
                {
                    // On failure the header is reverted through the backing field, so the setter
                    // does not run another query.
                    _isAllChecked = !IsAllChecked;
                    RaisePropertyChanged(() => IsAllChecked);
                }
            });
        }
        #endregion
    }
}

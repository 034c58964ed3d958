/*
 * Lets the cashier apply third-party voucher templates to an order and recomputes promotions for
 * the chosen counts. QueryThirdCoupon loads one row per template available to the order and
 * carries over counts chosen earlier. PromoCalculateCore asks PaymentViewModel for a new promotion
 * result, and the voucher total is summed from that result's ThirdCouponList. Assigning
 * CouponMoney derives the already-paid total and the amount left to pay, which in turn picks the
 * confirm button text. TotalMoney, AlreadyPayMoney and PromoMoney are read at that moment, so they
 * must be set first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Modules.Pay.View;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 第三方抵券:查询订单可用的券模板,按数量重算营销;待付为0时直接下单
    /// </summary>
    public class ThirdCouponPayViewModel : LantatoViewModelBase
    {
        private decimal _totalMoney;
        private decimal _couponMoney;
        private decimal _promoMoney;
        private decimal _alreadyPayMoney;
        private decimal _totalAlreadyPayMoney;
        private decimal _stayPayMoney;
        private string _confirmButtonContent;
        private ObservableCollection<ThirdCouponObservableModel> _couponObservableModels;

        public PaymentViewModel PaymentViewModel { get; set; }

        public PaymentWayModel PaymentWayModel { get; set; }

        public PromoCalculateModel PromoCalculateModel { get; set; }

        /// <summary>
        /// Set to true only when confirm closes the dialog with money still to pay or with no
        /// voucher result. It stays false on cancel and when the order is submitted from here.
        /// </summary>
        public bool Result { get; private set; }

        public ObservableCollection<ThirdCouponObservableModel> CouponObservableModels
        {
            get { return _couponObservableModels; }
            set { Set(() => CouponObservableModels, ref _couponObservableModels, value); }
        }

        public decimal TotalMoney
        {
            get { return _totalMoney; }
            set { Set(() => TotalMoney, ref _totalMoney, value); }
        }

        public decimal PromoMoney
        {
            get { return _promoMoney; }
            set { Set(() => PromoMoney, ref _promoMoney, value); }
        }

        public decimal AlreadyPayMoney
        {
            get { return _alreadyPayMoney; }
            set { Set(() => AlreadyPayMoney, ref _alreadyPayMoney, value); }
        }

        /// <summary>
        /// 抵券金额;待付 = 总额 - (已付 + 抵券) - 优惠
        /// </summary>
        public decimal CouponMoney
        {
            get { return _couponMoney; }
            set
            {
                Set(() => CouponMoney, ref _couponMoney, value);
                // Both totals are recomputed on every assignment. For example, total 100, already
                // paid 30, vouchers 50 and promotion 5 give an already-paid total of 80 and 15
                // left to pay.
                TotalAlreadyPayMoney = AlreadyPayMoney + _couponMoney;
                StayPayMoney = TotalMoney - TotalAlreadyPayMoney - PromoMoney;
            }
        }

        public decimal TotalAlreadyPayMoney
        {
            get { return _totalAlreadyPayMoney; }
            set { Set(() => TotalAlreadyPayMoney, ref _totalAlreadyPayMoney, value); }
        }

        public decimal StayPayMoney
        {
            get { return _stayPayMoney; }
            set
            {
                Set(() => StayPayMoney, ref _stayPayMoney, value);
                // Exactly zero left to pay switches the button to the order-placing text, matching
                // OnConfirmCommand, which submits only in that case. A negative amount keeps the
                // plain confirm text.
                ConfirmButtonContent = _stayPayMoney == 0 ? ResourceHelper.ToResourceString("下单出票") : ResourceHelper.ToResourceString("确认");
            }
        }

        public string ConfirmButtonContent
        {
            get { return _confirmButtonContent; }
            set { Set(() => ConfirmButtonContent, ref _confirmButtonContent, value); }
        }

        /// <summary>
        /// 查询订单可用的第三方券,已选的券带入其数量
        /// </summary>
        public void QueryThirdCoupon(SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel, List<KeyValueModel<string, int>> selected)
        {
            try
            {
                // A null reply from the service is treated as no vouchers available.
                var coupons = Container.GetExportedValue<IDataService>().ThirdCouponQuery(submitTicketsOrderModel, submitGoodsOrderModel) ?? new List<ThirdCouponModel>();
                CouponObservableModels = new ObservableCollection<ThirdCouponObservableModel>(coupons.Select(x =>
                {
                    // A template chosen earlier keeps its count, matched by TemplateCode with the
                    // first match winning; other templates start at 0.
                    var number = selected == null ? null : selected.FirstOrDefault(y => y.Key == x.TemplateCode);
                    return new ThirdCouponObservableModel
                    {
                        ThirdCouponModel = x,
                        MaxCount = x.Count,
                        MinCount = 0,
                        Number = number == null ? 0 : number.Value
                    };
                }));
                // The total comes from the last promotion result, not from the loaded counts, so
                // it stays 0 until a result with a voucher list exists.
                CouponMoney = SumCouponMoney();
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
        }

        /// <summary>
        /// 按各券模板的数量重算营销,失败时抛出异常且不改变当前结果
        /// </summary>
        public void PromoCalculateCore(List<KeyValueModel<string, int>> thirdCouponCodes)
        {
            // Only templates with a positive count go to the calculation. If PromoCalculate
            // throws, PromoCalculateModel and CouponMoney keep their previous values, because
            // nothing is assigned before the call returns.
            PromoCalculateModel = PaymentViewModel.PromoCalculate(null, PaymentViewModel.CardInfoModel,
                thirdCouponCodes.Where(x => x.Value > 0).ToList());
            CouponMoney = SumCouponMoney();
        }

        private decimal SumCouponMoney()
        {
            // No promotion result, or no voucher list in it, means no voucher money.
            if (PromoCalculateModel == null || PromoCalculateModel.ThirdCouponList == null)
            {
                return 0;
            }
            // Sums RealPrice over every entry; for example, entries of 20, 20 and 15 give 55.
            return PromoCalculateModel.ThirdCouponList.Sum(x => x.RealPrice);
        }

        /// <summary>
        /// 修改某券模板的核销数量
        /// </summary>
        public ICommand ChangeNumberCommand
        {
            get
            {
                // A new command is built on each get. It opens a modal dialog for the row passed
                // as its parameter, handing over this view model too, and is disabled for null.
                return new RelayCommand<ThirdCouponObservableModel>(x =>
                {
                    var view = new ThirdCouponChangeNumberView
                    {
                        DataContext = new ThirdCouponChangeNumberViewModel
                        {
                            ThirdCouponPayViewModel = this,
                            ThirdCouponObservableModel = x
                        }
                    };
                    view.ShowStandardDialog();
                }, x => x != null);
            }
        }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        private void OnConfirmCommand()
        {
            // Ignores clicks while a submission is still running.
            if (IsBusy)
            {
                return;
            }
            // With money still to pay, or without a voucher result, nothing is submitted here; the
            // dialog just closes with Result set.
            if (StayPayMoney != 0 || PromoCalculateModel == null || PromoCalculateModel.ThirdCouponList == null)
            {
                Result = true;
                CloseWindow();
                return;
            }
            // Nothing left to pay: the order is submitted with one payment line per template.
            IsBusy = true;
            // IsBusy is set before the worker task starts, so a repeated click is dropped by the
            // guard above.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Builds one payment line per template with a positive count. Name and pay
                    // code come from the template, method and config from PaymentWayModel. The
                    // amount sums RealPrice over that template's entries in the promotion result;
                    // two entries of 20 make a line of 40.
                    var paymentWayModels = CouponObservableModels.Where(x => x.Number > 0).Select(x => new PaymentWayModel
                    {
                        PaymentMethodCode = PaymentWayModel.PaymentMethodCode,
                        PaymentMethodName = x.ThirdCouponModel.TemplateName,
                        PaymentConfigId = PaymentWayModel.PaymentConfigId,
                        PayCode = x.ThirdCouponModel.TemplateCode,
                        PayAmount = PromoCalculateModel.ThirdCouponList.Where(y => y.TemplateCode == x.ThirdCouponModel.TemplateCode).Sum(y => y.RealPrice)
                    }).ToList();
                    // The voucher rows already on the checkout are replaced by these lines.
                    PaymentViewModel.PaymentWayObservableModels.Where(x => x.PaymentWayCode == PaymentWayModel.PaymentMethodCode).ToList()
                        .ForEach(PaymentViewModel.RemovePaymentWay);
                    // The window closes only when SubmitOrder reports success; otherwise it stays
                    // open.
                    if (PaymentViewModel.SubmitOrder(paymentWayModels, PromoCalculateModel))
                    {
                        CloseWindow();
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
                    // Cleared after success, failure and exceptions alike, so confirm works again.
                    IsBusy = false;
                }
            });
        }
    }
}

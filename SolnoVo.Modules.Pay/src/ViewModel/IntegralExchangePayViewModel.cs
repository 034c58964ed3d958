/*
 * Lists the cart's seats and goods, each with the point-redeemable merchandise that the data
 * service returns for it, and keeps UsedPoint equal to the points of the checked rows.
 * SetTicketGood fills the rows, and every row's check or selection change recounts the total.
 * Confirm runs on a background task. It writes each chosen merchandise onto the seat's price model
 * or onto the matching goods lines of PaymentViewModel, then asks PaymentViewModel to recalculate
 * promotions. On success it keeps the result and sets Result. The goods lines are cleared again
 * afterwards, whether the calculation succeeded or failed. PaymentViewModel must be assigned
 * before confirming.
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
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 积分兑换:为座位和卖品选择可用积分兑换的物品,按所选物品重算营销
    /// </summary>
    public class IntegralExchangePayViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Backing field for UsedPoint, rewritten by CountUsedPoint.
        /// </summary>
        private int _usedPoint;

        public IntegralExchangePayViewModel()
        {
            IntegralExchangeObservableModels = new ObservableCollection<IntegralExchangeObservableModel>();
        }

        /// <summary>
        /// 会员可用积分
        /// </summary>
        public int AllPoint { get; set; }

        /// <summary>
        /// Raises a change when set, and the confirm command compares it with AllPoint.
        /// </summary>
        public int UsedPoint
        {
            get { return _usedPoint; }
            set { Set(() => UsedPoint, ref _usedPoint, value); }
        }

        /// <summary>
        /// Dereferenced by CartGoods and by confirm (its cart goods, PromoCalculate and
        /// CardInfoModel), so it must be set before the user can confirm.
        /// </summary>
        public PaymentViewModel PaymentViewModel { get; set; }

        public ObservableCollection<IntegralExchangeObservableModel> IntegralExchangeObservableModels { get; private set; }

        /// <summary>
        /// Assigned only by a confirm whose calculation does not throw; it stays null after cancel.
        /// </summary>
        public PromoCalculateModel PromoCalculateModel { get; private set; }

        /// <summary>
        /// Becomes true only when the confirm calculation returns without throwing; cancel or an
        /// exception leaves it false.
        /// </summary>
        public bool Result { get; private set; }

        /// <summary>
        /// 查询座位和卖品可兑换的积分物品
        /// </summary>
        public void SetTicketGood(TicketShoppingCartModel ticketShoppingCartModel, ObservableCollection<GoodShoppingCartModel> goods)
        {
            // A null ticket cart gives an empty seat list and a null schedule, so the query still
            // runs, with empty codes.
            var seats = ticketShoppingCartModel == null ? new List<ShoppingCartSeatModel>() : ticketShoppingCartModel.ShoppingCartSeatModels.ToList();
            var goodList = goods == null ? new List<GoodShoppingCartModel>() : goods.ToList();
            var schedule = ticketShoppingCartModel == null ? null : ticketShoppingCartModel.ScheduleInfoModel;
            // Without a schedule, the id and key go as null and the through status goes as false;
            // the seat and item codes are sent as lists.
            var info = Container.GetExportedValue<IDataService>().QueryMerchandiseInfo(
                schedule == null ? null : schedule.ScheduleId, schedule == null ? null : schedule.ScheduleKey,
                schedule != null && schedule.ThroughStatus, seats.Select(x => x.SeatCode).ToList(), goodList.Select(x => x.ItemCode).ToList());
            // No answer means no rows are added.
            if (info == null)
            {
                return;
            }
            foreach (var seat in seats)
            {
                // The first hit whose seat code matches is used. A seat without a hit still gets a
                // row, with null merchandise, so it adds 0 points.
                var hit = info.TicketRelHitInfoList == null ? null : info.TicketRelHitInfoList.FirstOrDefault(x => x.SeatCode == seat.SeatCode);
                Add(new SeatIntegralExchangeObservableModel
                {
                    SeatModel = seat,
                    Code = seat.SeatCode,
                    Name = seat.RowName + "-" + seat.ColName,
                    Price = seat.SelectedTicketTypePriceModel.TotalFee,
                    BaseMerchandise = hit == null ? null : hit.BaseMerchandise
                });
            }
            foreach (var good in goodList)
            {
                // Goods match by item code, so two cart lines with the same code both get the
                // first matching hit.
                var hit = info.ItemRelHitInfoList == null ? null : info.ItemRelHitInfoList.FirstOrDefault(x => x.ItemCode == good.ItemCode);
                Add(new GoodIntegralExchangeObservableModel
                {
                    GoodModel = good,
                    Code = good.ItemCode,
                    Name = good.ItemName,
                    Price = good.DisplayPrice,
                    BaseMerchandise = hit == null ? null : hit.BaseMerchandise
                });
            }
        }

        /// <summary>
        /// Preselects the first merchandise offered. The handlers are attached after that
        /// assignment, so the preselection itself does not reach CountUsedPoint.
        /// </summary>
        private void Add(IntegralExchangeObservableModel model)
        {
            if (model.BaseMerchandise != null)
            {
                model.SelectedMerchandise = model.BaseMerchandise.FirstOrDefault();
            }
            // Both a check toggle and a merchandise change recount the whole total, not just this
            // row.
            model.IsChangeChanged += x => CountUsedPoint();
            model.SelectedMerchandiseChanged += (x, former, current) => CountUsedPoint();
            IntegralExchangeObservableModels.Add(model);
        }

        /// <summary>
        /// 物品的积分价
        /// </summary>
        private static int PointOf(MerchandiseInfoModel.Merchandise merchandise)
        {
            // Without merchandise or a price list, the point price is 0.
            if (merchandise == null || merchandise.IstorePriceInfoList == null)
            {
                return 0;
            }
            // Only the first POINT-type price counts. The int cast drops the fraction, so 99.9
            // becomes 99.
            var price = merchandise.IstorePriceInfoList.FirstOrDefault(x => x.MerchandisePriceType == MerchandisePriceType.POINT);
            return price == null ? 0 : (int)price.Price;
        }

        /// <summary>
        /// A seat counts once, and a goods row counts its cart quantity: 3 units at 50 points make
        /// 150.
        /// </summary>
        private int Quantity(IntegralExchangeObservableModel model)
        {
            var good = model as GoodIntegralExchangeObservableModel;
            return good == null ? 1 : good.GoodModel.ItemQuantity;
        }

        private void CountUsedPoint()
        {
            // Example: a checked seat at 200 points plus checked goods of 3 × 50 gives 350.
            // Unchecked rows are skipped, and checked rows without merchandise add 0.
            UsedPoint = IntegralExchangeObservableModels.Where(x => x.IsChecked).Sum(x => PointOf(x.SelectedMerchandise) * Quantity(x));
        }

        /// <summary>
        /// Returns every line of the payment cart with the row's item code, so there may be
        /// several. It is empty when that list is null.
        /// </summary>
        private List<GoodShoppingCartModel> CartGoods(GoodIntegralExchangeObservableModel good)
        {
            return PaymentViewModel.GoodShoppingCartModelList == null ? new List<GoodShoppingCartModel>()
                : PaymentViewModel.GoodShoppingCartModelList.Where(x => x.ItemCode == good.GoodModel.ItemCode).ToList();
        }

        public ICommand ConfirmCommand
        {
            // A new command is built on each read. It is enabled only while not busy and while 0 <
            // UsedPoint ≤ AllPoint: with 300 points available, a total of 350 disables it.
            get { return new RelayCommand(OnConfirmCommand, () => !IsBusy && UsedPoint > 0 && UsedPoint <= AllPoint); }
        }

        public ICommand CancelCommand
        {
            // Closes the window without touching Result or PromoCalculateModel.
            get { return new RelayCommand(CloseWindow); }
        }

        /// <summary>
        /// 把所选物品写到座位和卖品上后重算营销;卖品上的物品在计算后清除,结果中带回
        /// </summary>
        private void OnConfirmCommand()
        {
            // Disables confirm until the finally block clears it.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                // This snapshot also tells finally which cart lines to clear. Rows that are
                // checked but have no merchandise are left out.
                var checkedModels = IntegralExchangeObservableModels.Where(x => x.IsChecked && x.SelectedMerchandise != null).ToList();
                try
                {
                    foreach (var model in checkedModels)
                    {
                        var seat = model as SeatIntegralExchangeObservableModel;
                        if (seat != null)
                        {
                            // The seat keeps these values after the dialog; only goods lines are
                            // cleared in finally.
                            seat.SeatModel.SelectedTicketTypePriceModel.MerchandiseId = model.SelectedMerchandise.MerchandiseId;
                            seat.SeatModel.SelectedTicketTypePriceModel.PonitNum = PointOf(model.SelectedMerchandise);
                        }
                        // The calculation reads the cart's goods, so the cart lines of the item get it.
                        var good = model as GoodIntegralExchangeObservableModel;
                        if (good != null)
                        {
                            // Every cart line of the item gets the same merchandise id and
                            // per-unit point price.
                            CartGoods(good).ForEach(x =>
                            {
                                x.MerchandiseId = model.SelectedMerchandise.MerchandiseId;
                                x.PonitNum = PointOf(model.SelectedMerchandise);
                            });
                        }
                    }
                    // No coupon codes are passed, only the payment view model's card. If the cart
                    // has neither tickets nor goods, this returns null and Result is still set.
                    PromoCalculateModel = PaymentViewModel.PromoCalculate(null, PaymentViewModel.CardInfoModel);
                    Result = true;
                    // The window closes only on success, so after an error the dialog stays open
                    // for another try.
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    // API errors are shown to the user and are not logged.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    // Any other exception is both shown and written to the system error log.
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Runs after success or failure. The calculation result carries the goods
                    // merchandise, so the cart lines go back to none; seat price models are not
                    // reset here.
                    foreach (var good in checkedModels.OfType<GoodIntegralExchangeObservableModel>().SelectMany(CartGoods))
                    {
                        good.MerchandiseId = null;
                        good.PonitNum = 0;
                    }
                    IsBusy = false;
                }
            });
        }
    }
}

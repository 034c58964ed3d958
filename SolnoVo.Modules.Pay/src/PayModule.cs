/*
 * Exposes the cart and the checkout as a MEF-exported module. One cart view model, created lazily
 * and paired with a single payment view model, backs both the cart view and the payment view, and
 * each cart operation simply forwards to it. Each call to GetPaymentView copies the cart's state
 * into the payment view model and runs an initial promotion calculation, or applies the booking
 * card when one is found. The QR and POS methods each build a fresh view model, show its dialog
 * and read the outcome back from the view model after the dialog call returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Pay.View;
using SolnoVo.Modules.Pay.ViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay
{
    /// <summary>
    /// 购物车与支付模块:一个购物车界面和一个支付界面,以及扫码、POS支付对话框
    /// </summary>
    [Export(typeof(IPayModule))]
    [Export(typeof(IModule))]
    public class PayModule : IModule, IPayModule
    {
        /// <summary>
        /// The views are cached once made, so later calls reuse the same instances and
        /// DataContexts.
        /// </summary>
        private ShoppingCartView _shoppingCartView;
        private ShoppingCartViewModel _shoppingCartViewModel;
        private PaymentView _paymentView;
        private PaymentViewModel _paymentViewModel;

        /// <summary>
        /// The cart is created on first use and kept, so it survives view switches.
        /// </summary>
        private ShoppingCartViewModel CartViewModel
        {
            get
            {
                if (_shoppingCartViewModel == null)
                {
                    // The payment view model is created together with the cart and handed to it,
                    // so both use the same instance. GetPaymentView relies on this: it reads the
                    // field only after touching CartViewModel.
                    _paymentViewModel = new PaymentViewModel();
                    _shoppingCartViewModel = new ShoppingCartViewModel { PaymentViewModel = _paymentViewModel };
                }
                return _shoppingCartViewModel;
            }
        }

        #region 购物车

        public object GetShoppingCartView()
        {
            if (_shoppingCartView == null)
            {
                // Created on the first call only; later calls return the cached view.
                _shoppingCartView = new ShoppingCartView { DataContext = CartViewModel };
            }
            return _shoppingCartView;
        }

        public void AddTicket(ScheduleInfoModel scheduleInfoModel, List<SeatInfoModel> shoppingCartSeatModels, List<TicketTypePriceModel> ticketTypePriceModels, TicketTypePriceModel selectTicketTypePriceModel, string lockOrderId)
        {
            CartViewModel.AddTicket(scheduleInfoModel, shoppingCartSeatModels, ticketTypePriceModels, selectTicketTypePriceModel, lockOrderId);
        }

        public void SetSaleGoodMode(SaleGoodMode saleGoodMode)
        {
            CartViewModel.SetSaleGoodMode(saleGoodMode);
        }

        public void AddGood(ShoppingGoodsInfoModel shoppingGoodsInfoModel)
        {
            CartViewModel.AddGood(shoppingGoodsInfoModel);
        }

        public void SetSelectSchedule(ScheduleInfoModel scheduleInfoModel)
        {
            // Unlike the other cart forwarders, this one is marshalled onto the UI thread and
            // waits there before returning.
            Application.Current.Dispatcher.Invoke(new Action(() => CartViewModel.SetSelectSchedule(scheduleInfoModel)));
        }

        public void CancelSelectSchedule()
        {
            CartViewModel.CancelSelectSchedule();
        }

        public void RemoveTicket(string scheduleId, List<SeatInfoModel> seatInfoModels)
        {
            CartViewModel.RemoveTicket(scheduleId, seatInfoModels);
        }

        public void ClearShoppingCart()
        {
            CartViewModel.ClearShoppingCart();
        }

        public void SetSaleTicketMode(SaleTicketMode saleTicketMode)
        {
            CartViewModel.SetSaleTicketMode(saleTicketMode);
        }

        public void SetBookingCard(string cardNo)
        {
            // Only stored here. GetPaymentView reads it to load that card when checkout opens.
            CartViewModel.BookingCardNo = cardNo;
        }

        /// <summary>
        /// 购物车中每个座位选中的票类型,按座位编码
        /// </summary>
        public List<KeyValueModel<string, TicketTypePriceModel>> GetShoppingCartTicketTypePrice()
        {
            // Seats with no selected ticket type are skipped. Each entry is keyed by seat code and
            // carries a new model with only the id, name and price copied.
            return CartViewModel.TicketShoppingCartModels.SelectMany(x => x.ShoppingCartSeatModels)
                .Where(x => x.SelectedTicketTypePriceModel != null)
                .Select(x => new KeyValueModel<string, TicketTypePriceModel>(x.SeatCode, new TicketTypePriceModel
                {
                    TicketTypeId = x.SelectedTicketTypePriceModel.TicketTypeId,
                    TicketTypeName = x.SelectedTicketTypePriceModel.TicketTypeName,
                    TicketTypePrice = x.SelectedTicketTypePriceModel.TicketTypePrice
                })).ToList();
        }

        /// <summary>
        /// 手动改价的座位数
        /// </summary>
        public int GetModifyTicketNum()
        {
            // Two schedules with 3 and 2 seats, one repriced seat in each, give 2. Seats with no
            // selected type are not counted.
            return CartViewModel.TicketShoppingCartModels.SelectMany(x => x.ShoppingCartSeatModels)
                .Count(x => x.SelectedTicketTypePriceModel != null && x.SelectedTicketTypePriceModel.IsManualModify);
        }

        #endregion

        #region 支付

        /// <summary>
        /// Clears the checkout and fills it from the cart: carts, sale mode, a new OutId, the payment
        /// methods and the first promotion calculation (with the booking card when one was set).
        /// </summary>
        public object GetPaymentView()
        {
            // CartViewModel is read first so that _paymentViewModel is sure to exist before it is
            // read.
            var cart = CartViewModel;
            var vm = _paymentViewModel;
            if (_paymentView == null)
            {
                _paymentView = new PaymentView { DataContext = vm };
            }
            // The payment view model is reused between checkouts, so it is cleared and refilled
            // every time the view is requested.
            vm.ClearData();
            vm.TicketShoppingCartModels = cart.TicketShoppingCartModels;
            vm.GoodShoppingCartModelList = cart.GoodShoppingCartModelList;
            vm.SaleGoodMode = cart.SaleGoodMode;
            // Manual pricing is flagged if any seat or any good was repriced; a null goods list
            // counts as none.
            vm.IsManualModify = GetModifyTicketNum() > 0
                || (cart.GoodShoppingCartModelList != null && cart.GoodShoppingCartModelList.Any(x => x.IsManualModify));
            // Each opening gets a fresh OutId of 32 hex digits, because the "N" format omits
            // dashes.
            vm.OutId = Guid.NewGuid().ToString("N");
            vm.ChangeMoney = 0;
            // Builds the displayed goods, which ShowPaymentWay reads to pick the method group.
            vm.PromoCalculateModel = null;
            vm.ShowPaymentWay();
            try
            {
                // If the booking card is found, HanleCardInfo takes over and the plain calculation
                // below is skipped. An unknown number falls back to that calculation.
                if (!string.IsNullOrWhiteSpace(cart.BookingCardNo))
                {
                    var cardInfoModel = Container.GetExportedValue<IDataService>().GetCard(cart.BookingCardNo);
                    if (cardInfoModel != null)
                    {
                        vm.HanleCardInfo(cardInfoModel);
                        return _paymentView;
                    }
                }
                // Initial calculation with both arguments null; its result replaces the null set
                // before ShowPaymentWay.
                vm.PromoCalculateModel = vm.PromoCalculate(null, null);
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
            return _paymentView;
        }

        /// <summary>
        /// The view model may settle at once (a single static QR channel), so the dialog is shown
        /// only while Result is not yet set. The hide flag is read by nothing.
        /// </summary>
        public PaymentWayModel ShowQrCodePayView(int type, int payGroupType, decimal money, bool hide = false)
        {
            var vm = new QrCodePayViewModel
            {
                PaymentWayModel = new PaymentWayModel(),
                ShowType = type,
                ReceivableMoney = money
            };
            vm.PayGroupType = payGroupType;
            if (!vm.Result)
            {
                new QrCodePayView { DataContext = vm }.ShowStandardDialog();
            }
            // A null return means no payment way was settled; the filled PaymentWayModel is
            // returned only when Result is true.
            return vm.Result ? vm.PaymentWayModel : null;
        }

        /// <summary>
        /// Returns 1 when the order was paid, 3 when the cashier switched to the customer's
        /// payment code, otherwise 0. Callers (SubmitOrder, block booking) run on worker threads,
        /// so the QR image and the window are made on the UI thread.
        /// </summary>
        public int ShowQrCodeView(string orderId, string outId, int orderCategory, string payCode, decimal money, string payMethodName, object owner = null)
        {
            // Dispatcher.Invoke is synchronous, so vm is assigned and the whole delegate,
            // including the dialog call, has returned before QrCodeResult reads it.
            QrCodeViewModel vm = null;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                vm = CreateQrCodeViewModel(orderId, outId, orderCategory, payCode, money, payMethodName);
                vm.StartQueryOrderStatus();
                ShowQrCodeView(vm, owner);
            }));
            return QrCodeResult(vm);
        }

        public int ShowCardOrderQrCodeView(string orderId, string outId, int orderCategory, string payCode, decimal money, string payMethodName, out CardOrderResultModel cardOrderResult, object owner = null, int type = 1)
        {
            QrCodeViewModel vm = null;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                vm = CreateQrCodeViewModel(orderId, outId, orderCategory, payCode, money, payMethodName);
                // Same flow as ShowQrCodeView, but it uses the card-order status query with type.
                // cardOrderResult is whatever CardOrderReuslt holds afterwards, and it is handed
                // back even when the order was not paid.
                vm.StartQueryOrderStatusForCardOrder(type);
                ShowQrCodeView(vm, owner);
            }));
            cardOrderResult = vm.CardOrderReuslt;
            return QrCodeResult(vm);
        }

        private static QrCodeViewModel CreateQrCodeViewModel(string orderId, string outId, int orderCategory, string payCode, decimal money, string payMethodName)
        {
            return new QrCodeViewModel
            {
                OrderId = orderId,
                OutId = outId,
                OrderCategory = orderCategory,
                QrCode = payCode,
                Money = money,
                PaymentMethodName = payMethodName
            };
        }

        private static void ShowQrCodeView(QrCodeViewModel vm, object owner)
        {
            var view = new QrCodeView { DataContext = vm };
            // Only a WPF Window becomes the owner; any other object, or null, leaves the dialog
            // without one.
            var window = owner as Window;
            if (window != null)
            {
                view.Owner = window;
            }
            view.ShowStandardDialog();
        }

        /// <summary>
        /// Success takes precedence over a switch to barcode pay. Result false with IsChangeBarPay
        /// true gives the ChangeBarPay code, and both false give 0.
        /// </summary>
        private static int QrCodeResult(QrCodeViewModel vm)
        {
            if (vm.Result)
            {
                return (int)PayStatus.Success;
            }
            return vm.IsChangeBarPay ? (int)PayStatus.ChangeBarPay : 0;
        }

        #endregion

        #region POS

        public PosPayResultModel ShowUmsPosPayView(decimal payAmount, int type, string paymentMethodName)
        {
            // Each POS call builds a fresh view model, shows its dialog, and then returns whatever
            // Result that view model holds.
            var vm = new UmsPosPayViewModel(type, payAmount, paymentMethodName);
            new UmsPosPayView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        public PosRefundResultModel ShowUmsPosRefundView(int mode, string uuid, decimal refundAmount)
        {
            // Refund and revoke share one view and one view model type and differ by constructor
            // overload: a uuid and an amount mean a refund, a trace alone means a revoke.
            var vm = new UmsPosPayReturnViewModel(mode, uuid, refundAmount);
            new UmsPosPayReturnView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        public PosRefundResultModel ShowUmsPosRevokeView(int mode, string trace)
        {
            var vm = new UmsPosPayReturnViewModel(mode, trace);
            new UmsPosPayReturnView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        /// <summary>
        /// The Lakala dialogs use the UMS views, whose bindings they share.
        /// </summary>
        public PosPayResultModel ShowLakalaPosPayView(decimal payAmount, int type, string paymentMethodName)
        {
            var vm = new LakalaPosPayViewModel(type, payAmount, paymentMethodName);
            new UmsPosPayView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        public PosRefundResultModel ShowLakalaPosRefundView(int mode, string payCode, decimal refundAmount)
        {
            // Same split as UMS: a payCode and an amount refund, while batchIdTrace alone revokes.
            var vm = new LakalaPosPayReturnViewModel(mode, payCode, refundAmount);
            new UmsPosPayReturnView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        public PosRefundResultModel ShowLakalaPosRevokeView(int mode, string batchIdTrace)
        {
            var vm = new LakalaPosPayReturnViewModel(mode, batchIdTrace);
            new UmsPosPayReturnView { DataContext = vm }.ShowStandardDialog();
            return vm.Result;
        }

        #endregion

        #region IModule

        public string Initialize()
        {
            // No setup is done here; views and view models are all created on first use.
            return "";
        }

        /// <summary>
        /// After the main module (10) and before the goods (15) and double-screen (16) modules.
        /// </summary>
        public decimal Priority
        {
            get { return 12; }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}

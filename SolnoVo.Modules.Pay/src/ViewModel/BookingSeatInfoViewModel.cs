/*
 * Dialog state for booking the seats held in a ticket cart against one schedule. The constructor
 * stores the schedule, the cart and a release time in minutes, builds three identifier types and
 * preselects the first. Confirm is enabled once a type is chosen and Identifier is not blank; it
 * then calls IDataService.BookingSeats on a background task and, on success, shows a toast, sets
 * Result and closes. Failures are shown in a dialog and leave the window open.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 预约购物车中的座位:按记忆码、手机号或卡号预约
    /// </summary>
    public class BookingSeatInfoViewModel : LantatoViewModelBase
    {
        private KeyValueModel _selectedIdentifierType;
        private string _identifier;

        public BookingSeatInfoViewModel(ScheduleInfoModel scheduleInfoModel, TicketShoppingCartModel ticketShoppingCartModel, int releaseBookingOrderTime)
        {
            ScheduleInfoModel = scheduleInfoModel;
            TicketShoppingCartModel = ticketShoppingCartModel;
            ReleaseBookingOrderTime = releaseBookingOrderTime;
            // List order decides the default, because index 0 (the mobile-phone type) is
            // preselected below.
            IdentifierTypes = new List<KeyValueModel>
            {
                new KeyValueModel { Key = BookingInfoTypeConsts.MobilePhone, Value = ResourceHelper.ToResourceString("手机号") },
                new KeyValueModel { Key = BookingInfoTypeConsts.MemoryNumber, Value = ResourceHelper.ToResourceString("记忆码") },
                new KeyValueModel { Key = BookingInfoTypeConsts.CardNo, Value = ResourceHelper.ToResourceString("卡号") }
            };
            // Set through the field, so no PropertyChanged is raised; the view picks the value up
            // when it binds.
            _selectedIdentifierType = IdentifierTypes[0];
        }

        public ScheduleInfoModel ScheduleInfoModel { get; private set; }

        public TicketShoppingCartModel TicketShoppingCartModel { get; private set; }

        /// <summary>
        /// 开场前多少分钟释放预约
        /// </summary>
        public int ReleaseBookingOrderTime { get; private set; }

        public List<KeyValueModel> IdentifierTypes { get; private set; }

        public KeyValueModel SelectedIdentifierType
        {
            get { return _selectedIdentifierType; }
            set { Set(() => SelectedIdentifierType, ref _selectedIdentifierType, value); }
        }

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        public string Remark { get; set; }

        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand, () => SelectedIdentifierType != null && !string.IsNullOrWhiteSpace(Identifier)); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        private void OnConfirmCommand()
        {
            // IsBusy goes true before the task starts, and the finally block clears it whatever
            // the outcome.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The seat count sent is the number of seats in the cart at confirm time,
                    // together with the cart's lock order id.
                    Container.GetExportedValue<IDataService>().BookingSeats(TicketShoppingCartModel.LockOrderId, Remark,
                        TicketShoppingCartModel.ShoppingCartSeatModels.Count, SelectedIdentifierType.Key, Identifier,
                        ScheduleInfoModel.ScheduleId, ScheduleInfoModel.ThroughStatus);
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("预约成功"), LantatoDialogIcon.Success);
                    // Result is set only after BookingSeats returns; on any exception CloseWindow
                    // is skipped so the user can retry.
                    Result = true;
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    // Only non-API exceptions are also written to the system error log.
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}

/*
 * View model for a dialog that reserves the seats of a locked ticket order under a mobile number
 * and an optional remark. Confirm is enabled only when the number is non-blank. It sends the
 * reservation on a background task, shows a toast, sets Result and closes on success; on failure
 * it shows the error and keeps the dialog open.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public class ReservedSeatViewModel : LantatoViewModelBase
    {
        #region Constuctor
        public ReservedSeatViewModel()
            : base()
        {
        }
        #endregion

        #region Command
        public ICommand ConfirmCommand
        {
            // The can-execute test is only that MobilePhone is not null or whitespace; its format
            // is not checked.
            get { return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand); }
        }

        private bool OnCanConfirmCommand()
        {
            return !string.IsNullOrWhiteSpace(this.MobilePhone);
        }

        private void OnConfirmCommand()
        {
            IsBusy = true;
            // IsBusy is set before the task starts and cleared in finally, whatever the outcome.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The seat count is the number of seat entries in the cart.
                    // TicketShoppingCartModel must be set before confirming.
                    Container.GetExportedValue<IDataService>().ReserveSeats(this.TicketShoppingCartModel.LockOrderId, this.Remark, this.TicketShoppingCartModel.ShoppingCartSeatModels.Count, this.MobilePhone);
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("留座成功"), LantatoDialogIcon.Success);
                    // Set only after ReserveSeats returned without throwing; the caller reads it
                    // after the dialog closes.
                    this.Result = true;
                    CloseWindow();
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

        #region Property
        public ScheduleInfoModel ScheduleInfoModel { get; set; }

        public TicketShoppingCartModel TicketShoppingCartModel { get; set; }

        public bool Result { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        private string _mobilePhone;
        /// <summary>
        /// 手机号
        /// </summary>
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set
            {
                // A notification is raised only when the number actually changes.
                if (_mobilePhone != value)
                {
                    _mobilePhone = value;
                    RaisePropertyChanged(() => this.MobilePhone);
                }
            }
        }
        #endregion
    }
}

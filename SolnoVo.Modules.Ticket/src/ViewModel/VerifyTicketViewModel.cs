/*
 * Looks up one ticket by typed number or scanned code on a worker task and publishes the returned
 * model with a status name read from the resources. Both trimmed inputs go to VerifyTicket
 * together, even when one is blank. IsBusy is raised before the task and cleared in finally; API
 * errors are shown, any other exception is shown and logged. Clear empties inputs and results.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// Ticket verification: a typed ticket number, or the code scanned from the ticket, goes to
    /// IDataService.VerifyTicket and the returned ticket and its status are shown.
    /// </summary>
    public class VerifyTicketViewModel : LantatoViewModelBase
    {
        private string _ticketNo;
        private string _ticketInfoData;
        private VerifyTicketModel _verifyTicketModel;
        private string _verifyStatusName;

        public string TicketNo
        {
            get { return _ticketNo; }
            set { Set(() => TicketNo, ref _ticketNo, value); }
        }

        /// <summary>The code scanned from the ticket.</summary>
        public string TicketInfoData
        {
            get { return _ticketInfoData; }
            set { Set(() => TicketInfoData, ref _ticketInfoData, value); }
        }

        public VerifyTicketModel VerifyTicketModel
        {
            get { return _verifyTicketModel; }
            set { Set(() => VerifyTicketModel, ref _verifyTicketModel, value); }
        }

        public string VerifyStatusName
        {
            get { return _verifyStatusName; }
            set { Set(() => VerifyStatusName, ref _verifyStatusName, value); }
        }

        public ICommand QueryCommand
        {
            // Enabled when either field holds non-whitespace text; TicketNo "  " with
            // TicketInfoData null keeps it disabled.
            get { return new RelayCommand(OnQueryCommand, () => !string.IsNullOrWhiteSpace(TicketNo) || !string.IsNullOrWhiteSpace(TicketInfoData)); }
        }

        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand); }
        }

        public ICommand BackCommand
        {
            get { return new RelayCommand(() => Container.GetExportedValue<IMainModule>().GoBackView()); }
        }

        private void OnQueryCommand()
        {
            IsBusy = true;
            // Inputs are read and trimmed before the task starts, so edits made during the query
            // do not change what is sent.
            var ticketNo = TicketNo == null ? null : TicketNo.Trim();
            var ticketInfoData = TicketInfoData == null ? null : TicketInfoData.Trim();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var model = Container.GetExportedValue<IDataService>().VerifyTicket(ticketNo, ticketInfoData);
                    VerifyTicketModel = model;
                    // The status name is the resource string keyed by the enum member name; a null
                    // reply clears both results and shows a not-found message.
                    VerifyStatusName = model == null ? "" : ResourceHelper.ToResourceString(model.VerifyStatus.ToString());
                    if (model == null)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("影票不存在"));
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

        private void OnClearCommand()
        {
            // Empty strings rather than null clear the bound inputs and make the Query condition
            // false.
            TicketNo = "";
            TicketInfoData = "";
            VerifyTicketModel = null;
            VerifyStatusName = "";
        }
    }
}

/*
 * View model for a confirmation dialog that shows a ticket count, a total amount, a chosen
 * schedule and a chosen ticket type, each raising change notifications for binding. The only
 * action is the confirm command, which marks Result true and then calls CloseWindow. Code that
 * opens the dialog can set the display properties first and read Result afterwards; Result stays
 * false unless confirm ran.
 */
using System;
using System.Windows.Input;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    internal class PastSaleApplyConfirmViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 购票数量
        /// </summary>
        private int _ticketNum;

        /// <summary>
        /// 选择的车票类型
        /// </summary>
        private KeyValueModel _selectedTicketType;

        /// <summary>
        /// 选择的班次
        /// </summary>
        private ScheduleModel _selectedScheduleModel;

        /// <summary>
        /// 确认按钮
        /// </summary>
        public ICommand ConfirmCommand {
            get {
                // Each read of the property builds a new RelayCommand with no can-execute check,
                // so the button is always enabled.
                return new RelayCommand(OnConfirmCommand);
            }
        }

        private void OnConfirmCommand()
        {
            // Result is set before CloseWindow so it already holds true when the window closes.
            Result = true;
            CloseWindow();
        }

        /// <summary>
        /// Defaults to false, which is what a caller sees if the dialog is closed any other way.
        /// </summary>
        public bool Result { get; set; }

        public int TicketNum {
            get { return _ticketNum; }
            set
            {
                // Assigning the same value again raises no PropertyChanged, and the same guard is
                // in every setter below.
                if (_ticketNum != value)
                {
                    _ticketNum = value;
                    RaisePropertyChanged(() => TicketNum);
                }
            }
        }

        /// <summary>
        /// Backed by _totalAmount, which is declared at the end of the class.
        /// </summary>
        public Decimal TotalAmount {
            get { return _totalAmount; }
            set
            {
                if (_totalAmount != value)
                {
                    _totalAmount = value;
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }


        public ScheduleModel SelectedScheduleModel {
            get { return _selectedScheduleModel; }
            set
            {
                if (_selectedScheduleModel != value)
                {
                    _selectedScheduleModel = value;
                    RaisePropertyChanged(() => SelectedScheduleModel);
                }
            }
        }

        public KeyValueModel SelectedTicketType {
            get { return _selectedTicketType; }
            set {
                if (_selectedTicketType != value)
                {
                    _selectedTicketType = value;
                    RaisePropertyChanged(() => SelectedTicketType);
                }
            }
        }

        /// <summary>
        /// 总额
        /// </summary>
        private Decimal _totalAmount;
    }
}

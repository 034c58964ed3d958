/*
 * Dialog state holding a PromoCalculateModel and two display flags, all set by the caller. Confirm
 * only sets Result and closes; Cancel closes with Result false.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 招待:显示影票/卖品的招待金额,确认后以招待方式下单
    /// </summary>
    public class EntertainPayViewModel : LantatoViewModelBase
    {
        private PromoCalculateModel _promoCalculateModel;

        /// <summary>
        /// Plain auto-properties: changing them after binding raises no notification.
        /// </summary>
        public bool IsShowTicket { get; set; }
        public bool IsShowGood { get; set; }

        public PromoCalculateModel PromoCalculateModel
        {
            get { return _promoCalculateModel; }
            // Set raises PropertyChanged, so assigning a new model after the view binds refreshes
            // it.
            set { Set(() => PromoCalculateModel, ref _promoCalculateModel, value); }
        }

        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(() => { Result = true; CloseWindow(); }); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}

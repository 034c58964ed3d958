/*
 * Backs a two-button dialog that chooses which kind of price change to make: the ticket button
 * sets Result to 1, the goods button sets it to 2, and each then closes the window.
 */
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class ModifyPriceSelectViewModel : LantatoViewModelBase
    {
        public System.Windows.Input.ICommand TicketCommand
        {
            get { return new RelayCommand(OnTicketCommand); }
        }

        void OnTicketCommand()
        {
            Result = 1;
            CloseWindow();
        }

        public System.Windows.Input.ICommand GoodCommand
        {
            get { return new RelayCommand(OnGoodCommand); }
        }

        void OnGoodCommand()
        {
            Result = 2;
            CloseWindow();
        }

        public int Result { get; set; }
    }
}

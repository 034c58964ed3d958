/*
 * Dialog that records which of two CouponApplyType values was picked and closes. Both choice
 * commands go through Select, and Cancel closes without setting SelectedType, leaving its default
 * of 0.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 优惠券用于影票还是卖品;SelectedType为CouponApplyType的值,0为取消
    /// </summary>
    public class CouponPaySelectTypeViewModel : LantatoViewModelBase
    {
        public int SelectedType { get; private set; }

        public ICommand TicketCommand
        {
            get { return new RelayCommand(() => Select(CouponApplyType.CouponForTicket)); }
        }

        public ICommand GoodCommand
        {
            get { return new RelayCommand(() => Select(CouponApplyType.CouponForProduct)); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        private void Select(CouponApplyType type)
        {
            // Stored as an int, so callers compare it with the enum's numeric values.
            SelectedType = (int)type;
            CloseWindow();
        }
    }
}

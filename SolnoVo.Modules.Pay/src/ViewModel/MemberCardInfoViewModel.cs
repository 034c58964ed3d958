/*
 * Holds a member card for display, and its only command closes the window.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 会员卡信息(只读)
    /// </summary>
    public class MemberCardInfoViewModel : LantatoViewModelBase
    {
        public CardInfoModel CardInfoModel { get; set; }

        public ICommand CloseCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}

/*
 * Dialog that parses the chosen option into Result and closes; Cancel leaves Result 0.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 清空购物车选择:Result 1影票 2卖品 3全部 0取消
    /// </summary>
    public class ClearShppingCartViewModel : LantatoViewModelBase
    {
        public int Result { get; private set; }

        public ICommand ClearCommand
        {
            // The command parameter must be a numeric string because int.Parse throws otherwise;
            // for example "3" sets Result 3.
            get { return new RelayCommand<string>(x => { Result = int.Parse(x); CloseWindow(); }); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}

using System;
using System.Threading.Tasks;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Member.ViewModel
{
    internal static class ViewModelExtensions
    {
        /// <summary>
        /// 在后台执行数据服务调用,期间IsBusy;出错时提示(接口异常)或记录并提示
        /// </summary>
        public static void RunBusy(this LantatoViewModelBase viewModel, Action action)
        {
            viewModel.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    MemberModule.ShowException(ex);
                }
                finally
                {
                    viewModel.IsBusy = false;
                }
            });
        }
    }
}

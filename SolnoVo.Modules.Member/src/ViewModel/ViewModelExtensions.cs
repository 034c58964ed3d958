/*
 * Shared helpers for the member view models. RunBusy moves service work off the UI thread while
 * the view model shows as busy. Fill replaces a bound collection's contents on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Infrastructure.Extensions;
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
            // Set on the caller's thread before the task starts, so the busy state shows at once.
            viewModel.IsBusy = true;
            // Nothing waits on the task: RunBusy returns at once, and code after a RunBusy call
            // runs before the action finishes.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // The exception is reported and not rethrown, so a caller learns of a failure
                    // only from state the action didn't reach, such as an unset Result.
                    MemberModule.ShowException(ex);
                }
                finally
                {
                    // Cleared in finally, so the busy flag comes off after both success and
                    // failure.
                    viewModel.IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 在界面线程上把列表换成items(可为null)
        /// </summary>
        public static void Fill<T>(this ObservableCollection<T> target, List<T> items)
        {
            // Invoke waits for the UI thread, so the collection has been replaced when Fill
            // returns.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                target.Clear();
                if (items != null) target.AddRange(items);
            }));
        }
    }
}

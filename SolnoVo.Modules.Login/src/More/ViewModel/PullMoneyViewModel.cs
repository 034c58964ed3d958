/*
 * Loads a money total and a list of PullMoneyModel records on a background task when the view
 * model is created, and again after each pull dialog, and exposes both for binding. API errors and
 * other exceptions are shown in dialogs, other exceptions are also logged, and IsBusy is cleared
 * in every case. The pull command is enabled only while the loaded total is above zero. The total
 * is written from the worker thread, so its setter asks WPF, on the UI dispatcher, to re-query
 * command states.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Login.More.View;
using SolnoVo.Contract.Interface.DataService;
using static SolnoVo.Contract.Global;
using System.Threading.Tasks;
using SolnoVo.Contract.Interface.Modules;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.LogService;
using GalaSoft.MvvmLight.Threading;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    public class PullMoneyViewModel : LantatoViewModelBase
    {
        private List<PullMoneyModel> _pullMoneyModelList;
        private decimal _totalPullAmount;

        public PullMoneyViewModel()
        {
            InitData();
        }

        /// <summary>
        /// IsBusy is set on the calling thread before the task starts, so the busy state shows at
        /// once. The two service calls then run in order off the UI thread; if the total call
        /// throws, the list is not reloaded.
        /// </summary>
        private void InitData()
        {
            base.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    TotalPullAmount = Container.GetExportedValue<IDataService>().GetPosMoneyTotal();
                    PullMoneyModelList = Container.GetExportedValue<IDataService>().GetPosMoneyList();
                }
                catch (SolnoVo.Contract.CustomException.ApiException err)
                {
                    LantatoDialog.ShowApiMessage(err);
                }
                catch (Exception err)
                {
                    LantatoDialog.ShowExceptionMessage(err);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(err);
                }
                finally
                {
                    base.IsBusy = false;
                }
            });
        }

        #region Prop...
        
        public ICommand BackCommand
        {
            get { return new RelayCommand(OnBackCommand); }
        }

        public ICommand PullMoneyCommand
        {
            get { return new RelayCommand(OnPullMoneyCommand, OnCanPullMoneyCommand); }
        }

        /// <summary>
        /// Zero or a negative total disables pulling. This is re-evaluated when the TotalPullAmount
        /// setter fires InvalidateRequerySuggested.
        /// </summary>
        private bool OnCanPullMoneyCommand()
        {
            return TotalPullAmount > 0;
        }

        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void OnPullMoneyCommand()
        {
            AddPullMoneyView view = new AddPullMoneyView();
            // The dialog's view model receives the current total as a decimal value.
            view.DataContext = new AddPullMoneyViewModel() { TotalPullAmount = TotalPullAmount };
            view.ShowStandardDialog();

            // Runs after ShowStandardDialog returns, so the total and the list are fetched again.
            InitData();
        }

        public decimal TotalPullAmount
        {
            get { return _totalPullAmount; }
            set
            {
                if (_totalPullAmount != value)
                {
                    _totalPullAmount = value;
                    RaisePropertyChanged(() => TotalPullAmount);
                    // This setter runs on the worker thread from InitData.
                    // InvalidateRequerySuggested is marshalled to the UI dispatcher so that
                    // PullMoneyCommand's CanExecute is rechecked. For example, a change from 0 to
                    // 150.00 enables the button.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
        }

        public List<PullMoneyModel> PullMoneyModelList
        {
            get { return _pullMoneyModelList; }
            set
            {
                // This is a reference comparison, so every newly fetched list raises the
                // notification, even when its contents are the same.
                if (_pullMoneyModelList != value)
                {
                    _pullMoneyModelList = value;
                    RaisePropertyChanged(() => PullMoneyModelList);
                }
            }
        }

        #endregion
    }
}

/*
 * Backs the receipt reprint dialog: QueryOrderInfo loads one order by number on a worker task into
 * GoodOrderInfoModel, and PrintCommand sends that order to the good printer and closes the window
 * on success. Both set IsBusy while their task runs and clear it in finally. Failures are shown in
 * a dialog and logged.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Good.ViewModel
{
    internal class ReprintReceiptOrderInfoViewModel : LantatoViewModelBase
    {
        private GoodOrderInfoModel _goodOrderInfoModel;
        public ICommand PrintCommand {
            get { return new RelayCommand( OnPrintCommand ); }
        }

        /// <summary>
        /// Does nothing until QueryOrderInfo has filled GoodOrderInfoModel, so a click before the
        /// order arrives or after a failed lookup is ignored.
        /// </summary>
        private void OnPrintCommand() {
            if( GoodOrderInfoModel == null ) return;
            IsBusy = true;
            Task.Factory.StartNew( () => {
                try {
                    var result = Global.Container.GetExportedValue<IPrinterService>().CreateGoodPrinter().PrintGoodSaleCheck( GoodOrderInfoModel, false, false, true );
                    // A false result keeps the window open with a failure message so the print can
                    // be tried again. Any exception, ApiException included, goes to the generic
                    // handler and is logged.
                    if( result ) {
                        LantatoDialog.ShowToastMessage( ResourceHelper.ToResourceString("打印成功"), LantatoDialogIcon.Success );
                        CloseWindow();
                    } else {
                        LantatoDialog.ShowMessage( ResourceHelper.ToResourceString("打印失败") );

                    }
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    IsBusy = false;
                }
            } );
        }

        public GoodOrderInfoModel GoodOrderInfoModel {
            get { return _goodOrderInfoModel; }
            set {
                if( _goodOrderInfoModel != value ) {
                    _goodOrderInfoModel = value;
                    RaisePropertyChanged( () => GoodOrderInfoModel );
                }
            }
        }

        /// <summary>
        /// The fetched order replaces GoodOrderInfoModel and raises PropertyChanged from the worker
        /// thread. On an error the previous value is kept.
        /// </summary>
        public void QueryOrderInfo( string orderNo ) {
            IsBusy = true;
            Task.Factory.StartNew( () => {
                try {
                    GoodOrderInfoModel = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfo( orderNo );
                } catch( ApiException apiException ) {
                    LantatoDialog.ShowApiMessage( apiException );
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    IsBusy = false;
                }
            } );
        }
    }
}

/*
 * Dialog state for choosing one entry from a list loaded through IDataService at construction.
 * ReceivableMoney is a plain settable value with no logic attached here. Confirm is enabled only
 * when an entry is selected; it sets Result and closes, while Cancel closes with Result false, so
 * the caller reads Result and SelectedArrear after the window shuts.
 */
using System.Collections.Generic;
using SolnoVo.Contract.CustomException;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 挂账支付:选择挂账单位,剩余金额全部挂账
    /// </summary>
    public class ArrearsPayViewModel : LantatoViewModelBase
    {
        private KeyValueModel _selectedArrear;

        public ArrearsPayViewModel()
        {
            try
            {
                ArrearsList = Container.GetExportedValue<IDataService>().GetArrearsList();
            }
            catch (ApiException ex)
            {
                // On an API failure the message is shown and ArrearsList stays null, leaving
                // nothing to select.
                LantatoDialog.ShowApiMessage(ex);
            }
        }

        public decimal ReceivableMoney { get; set; }

        public List<KeyValueModel> ArrearsList { get; private set; }

        public KeyValueModel SelectedArrear
        {
            get { return _selectedArrear; }
            set { Set(() => SelectedArrear, ref _selectedArrear, value); }
        }

        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(() => { Result = true; CloseWindow(); }, () => SelectedArrear != null); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}

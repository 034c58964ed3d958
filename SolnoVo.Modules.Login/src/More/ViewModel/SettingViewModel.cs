/*
 * Edits system and per-machine user settings in one dialog. The constructor loads the settings
 * from the data service and fills the pick lists from the card reader service, the printer
 * service, the PortType enum and two fixed authorization choices. AuthorizationType and CashBoxKey
 * translate between the stored values and the keys the lists use. Confirm derives each printer's
 * driver type, then stores both settings and pushes the user settings to the main module. It
 * rebuilds the card reader and closes the window. Any exception on the way is shown and logged,
 * and the window stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    /// <summary>
    /// 设置:系统设置(服务地址、影院、密钥、环境)和本机用户设置(读卡器、打印机、钱箱、键盘、语言、授权方式、POS驱动、日志),确认后保存
    /// </summary>
    public class SettingViewModel : LantatoViewModelBase
    {
        public SettingViewModel()
        {
            var dataService = Container.GetExportedValue<IDataService>();
            SystemSetting = dataService.GetSettingModel();
            // 编辑副本,取消时缓存中的设置不变
            UserSetting = ConfigHelper.DeSerialize<UserSettingModel>(ConfigHelper.Serialize<UserSettingModel>(dataService.GetUserSettingModel()));

            var cardReaderService = Container.GetExportedValue<ICardReaderService>();
            // The reader, baud rate and read/write mode lists come straight from the card reader
            // service; the view binds its choices against these.
            CardReaderSource = cardReaderService.SupportedReaders;
            BaudRateSource = cardReaderService.BaudRateSource;
            RwModeSource = cardReaderService.RwModeSource;

            var printerService = Container.GetExportedValue<IPrinterService>();
            PrinterSource = printerService.GetPrinterNameList();
            // Port types are offered by enum member name, so the stored choice is a name string.
            PortTypeSource = Enum.GetNames(typeof(PortType)).ToList();
            CashBoxSource = printerService.GetCashBoxList();

            // The keys are the values written to UserSetting.AuthiruzatuionType; only the display
            // text goes through ResourceHelper for localization.
            AuthorizationTypeSource = new List<KeyValueModel>()
            {
                new KeyValueModel() { Key = "Password", Value = ResourceHelper.ToResourceString("密码授权") },
                new KeyValueModel() { Key = "Card", Value = ResourceHelper.ToResourceString("刷卡授权") }
            };
        }

        public SystemSettingModel SystemSetting { get; private set; }

        public UserSettingModel UserSetting { get; private set; }

        public List<KeyValueModel<int, string>> CardReaderSource { get; private set; }

        public List<int> BaudRateSource { get; private set; }

        public List<KeyValueModel<int, string>> RwModeSource { get; private set; }

        public List<PrinterNameModel> PrinterSource { get; private set; }

        public List<string> PortTypeSource { get; private set; }

        public List<KeyValueModel> CashBoxSource { get; private set; }

        public List<KeyValueModel> AuthorizationTypeSource { get; private set; }

        /// <summary>
        /// 授权方式:"Card"为刷卡授权,其余(含未设置)为密码授权
        /// </summary>
        public string AuthorizationType
        {
            // Any stored value other than "Card", including null or empty, reads back as
            // "Password", so the getter always returns one of the two keys in
            // AuthorizationTypeSource.
            get { return UserSetting.AuthiruzatuionType == "Card" ? "Card" : "Password"; }
            set { UserSetting.AuthiruzatuionType = value; }
        }

        /// <summary>
        /// 钱箱列表的Key是CashBoxType的名称
        /// </summary>
        public string CashBoxKey
        {
            get { return UserSetting.CashBox.Key.ToString(); }
            // Enum.Parse turns the selected list key back into the enum; a name that is not a
            // CashBoxType member throws ArgumentException, and null throws ArgumentNullException.
            set { UserSetting.CashBox.Key = (CashBoxType)Enum.Parse(typeof(CashBoxType), value); }
        }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        public ICommand CashBoxTestCommand
        {
            get { return new RelayCommand(OnCashBoxTestCommand); }
        }

        private void OnCashBoxTestCommand()
        {
            try
            {
                // The test uses the cash box selected in the unsaved edit copy, so a box can be
                // tried before confirming.
                if (!Container.GetExportedValue<IPrinterService>().OpenCashBoxTest(UserSetting.CashBox.Key))
                {
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("打开钱箱失败"), LantatoDialogIcon.Fail);
                }
            }
            catch (Exception exception)
            {
                // A thrown error is shown and logged; a false return only shows a failure toast
                // and is not logged.
                LantatoDialog.ShowExceptionMessage(exception);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
            }
        }

        /// <summary>
        /// The order matters: printer types are resolved before the settings are saved, so they are
        /// stored too. The main module gets the settings before the reader is rebuilt, and the
        /// window closes only when every step succeeded.
        /// </summary>
        private void OnConfirmCommand()
        {
            try
            {
                // 打印机的驱动方式随所选打印机
                SetPrinterType(UserSetting.TicketPrinter);
                SetPrinterType(UserSetting.GoodPrinter);

                var dataService = Container.GetExportedValue<IDataService>();
                dataService.SetSettingModel(SystemSetting);
                dataService.SetUserSettingModel(UserSetting);

                // 键盘等设置立即作用于主窗体,读卡器按新设置重新初始化
                var mainModule = Container.GetExportedValue<IMainModule>();
                mainModule.SetUserSettingModel(UserSetting);
                // When no reader is returned, SetMediaType is skipped and the main module keeps
                // its previous media type.
                var cardReader = Container.GetExportedValue<ICardReaderService>().GetCardReader(true);
                if (cardReader != null)
                {
                    mainModule.SetMediaType(cardReader.ReaderType);
                }
                CloseWindow();
            }
            catch (Exception exception)
            {
                LantatoDialog.ShowExceptionMessage(exception);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
            }
        }

        private void SetPrinterType(UserSettingModel.PrinterModel printer)
        {
            // Matches by name against the printer list loaded in the constructor; when the chosen
            // name is not in that list, the printer keeps its existing Type.
            var printerName = PrinterSource.FirstOrDefault(x => x.Name == printer.Name);
            if (printerName != null)
            {
                printer.Type = printerName.PrinterType.ToString();
            }
        }
    }
}

/*
 * Builds printer objects and cash-box actions from the user's saved settings, which are fetched
 * through IDataService from the MEF Container on each call. Printer type "Order" produces an
 * OrderPrinter built from port type, port and baud rate. Any other type produces a driver-based
 * printer, either DrivePrinterWinForm or DrivePrinter depending on WinForm mode. The parameterless
 * CreateTicketPrinter stores its result in the shared TicketPrinter property. Member printing and
 * the cash box are routed to either the ticket printer or the goods printer according to setting
 * flags.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.PrinterService.Helper;
using SolnoVo.Modules.PrinterService.Printer.Drive;
using SolnoVo.Modules.PrinterService.Printer.Order;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Printing;

namespace SolnoVo.Modules.PrinterService
{
    /// <summary>
    /// With the Shared creation policy the container hands out one instance, so every importer sees
    /// the same TicketPrinter value.
    /// </summary>
    [Export(typeof(IPrinterService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PrinterService : IPrinterService
    {
        /// <summary>
        /// Only the parameterless CreateTicketPrinter assigns this; the test overload and the goods
        /// factories leave it unchanged.
        /// </summary>
        public ITicketPrinter TicketPrinter { get; set; }

        /// <summary>
        /// 打开打印机任务栏
        /// </summary>
        public void OpenPrintSystemServer()
        {
            // Asks SystemServiceHelper about the Windows service named Spooler, first to make it
            // start automatically and then to start it now, so print queues are reachable before
            // listing or printing.
            SystemServiceHelper.AutoStartService("Spooler");
            SystemServiceHelper.StartSystemService("Spooler");
        }

        /// <summary>
        /// 获取打印机服务器上安装的打印机
        /// </summary>
        /// <returns></returns>
        public List<PrinterNameModel> GetPrinterNameList()
        {
            // Every queue on the local print server becomes a Drive-type entry named by its full
            // name.
            PrintQueueCollection printQueues = new LocalPrintServer().GetPrintQueues();
            List<PrinterNameModel> list = printQueues.Select(item => new PrinterNameModel { Name = item.FullName, PrinterType = PrinterType.Drive }).ToList();
            // Each Insert at index 0 pushes the earlier fixed entries down, so the final list is
            // the last inserted entry, the middle one, the first one, and then the installed
            // queues.
            list.Insert(0, new PrinterNameModel { Name = "STAR-786", PrinterType = PrinterType.Order, PortType = PortType.LPT });
            list.Insert(0, new PrinterNameModel { Name = "其他并口打印机", PrinterType = PrinterType.Order, PortType = PortType.LPT });
            list.Insert(0, new PrinterNameModel { Name = "EPSON TM-T88 RECEIPT", PrinterType = PrinterType.Order, PortType = PortType.USB });
            return list;
        }

        public ITicketPrinter CreateTicketPrinter()
        {
            // Settings are read again here rather than cached, so a saved change takes effect at
            // the next creation.
            var data = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            // This is a case-sensitive comparison with the literal "Order"; any other value,
            // including null, falls through to a driver printer.
            if (data.TicketPrinter.Type == "Order")
            {
                // The numeric port is passed as a string, and PrinterName is set separately
                // because this constructor takes no name.
                TicketPrinter = new OrderPrinter(data.TicketPrinter.PortType, data.TicketPrinter.Port.ToString(), data.TicketPrinter.BaudRate);
                TicketPrinter.PrinterName = data.TicketPrinter.Name;
            }
            else
            {
                // Driver printers get their name through the constructor; the WinForm flag picks
                // which of the two classes handles the job.
                if (data.IsWinFormMode)
                {
                    TicketPrinter = new DrivePrinterWinForm(data.TicketPrinter.Name);
                }
                else
                {
                    TicketPrinter = new DrivePrinter(data.TicketPrinter.Name);
                }
            }
            // Orientation flags are applied after both branches, so order and driver printers
            // alike receive them.
            TicketPrinter.IsTicketLandscape = data.IsTicketLandscape;
            TicketPrinter.IsRolate180 = data.IsRolate180;
            return TicketPrinter;
        }

        /// <summary>
        /// Builds a printer purely from the arguments, without reading settings or touching the
        /// TicketPrinter property.
        /// </summary>
        public ITicketPrinter CreateTicketPrinter(
            string printerType, string printerName, string portType, int port, int baudRate, int speed, bool isTicketLandscape, bool isWinFormMode, bool isRolate180)
        {
            ITicketPrinter printer = null;
            if (printerType == "Order")
            {
                printer = new OrderPrinter(portType, port.ToString(), baudRate);
                printer.PrinterName = printerName;
            }
            else
            {
                if (isWinFormMode)
                {
                    printer = new DrivePrinterWinForm(printerName);
                }
                else
                {
                    printer = new DrivePrinter(printerName);
                }
            }
            // IsPrintTestMode is set to true only in this overload, which marks printers made from
            // explicit arguments.
            printer.IsPrintTestMode = true;
            printer.IsTicketLandscape = isTicketLandscape;
            printer.IsRolate180 = isRolate180;
            return printer;
        }

        /// <summary>
        /// Uses the same type and WinForm selection as the ticket overload, but returns the
        /// goods-printer interface.
        /// </summary>
        public IGoodPrinter CreateGoodPrinter(
           string printerType, string printerName, string portType, int port, int baudRate, int speed, string layoutName, bool isWinFormMode)
        {
            IGoodPrinter printer = null;
            if (printerType == "Order")
            {
                printer = new OrderPrinter(portType, port.ToString(), baudRate);
                printer.PrinterName = printerName;
            }
            else
            {
                if (isWinFormMode)
                {
                    printer = new DrivePrinterWinForm(printerName);
                }
                else
                {
                    printer = new DrivePrinter(printerName);
                }
                // Only driver printers receive a layout name; order printers are left without one.
                printer.LayoutName = layoutName;
            }            
            return printer;
        }

        public IGoodPrinter CreateGoodPrinter()
        {
            var userSetting = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            string port, printerName, printerType, portType;
            int baudRate;
            // When goods share the ticket printer, every connection value is taken from the
            // ticket-printer settings instead of the goods-printer settings.
            if (userSetting.IsShareTicketPrinter)
            {
                port = userSetting.TicketPrinter.Port.ToString();
                printerName = userSetting.TicketPrinter.Name;
                printerType = userSetting.TicketPrinter.Type;
                portType = userSetting.TicketPrinter.PortType;
                baudRate = userSetting.TicketPrinter.BaudRate;
            }
            else
            {
                port = userSetting.GoodPrinter.Port.ToString();
                printerName = userSetting.GoodPrinter.Name;
                printerType = userSetting.GoodPrinter.Type;
                portType = userSetting.GoodPrinter.PortType;
                baudRate = userSetting.GoodPrinter.BaudRate;
            }
            // Uses the same Order/driver/WinForm choice as the overload above, fed from the values
            // picked just before.
            IGoodPrinter printer = null;
            if (printerType == "Order")
            {
                printer = new OrderPrinter(portType, port, baudRate);
                printer.PrinterName = printerName;
            }
            else
            {
                if (userSetting.IsWinFormMode)
                {
                    printer = new DrivePrinterWinForm(printerName);
                }
                else
                {
                    printer = new DrivePrinter(printerName);
                }
                printer.LayoutName = userSetting.GoodLayoutName;
            }
            return printer;
        }

        /// <summary>
        /// 创建会员小票打印机
        /// </summary>
        /// <returns></returns>
        public IMemberPrinter CreateMemberPrinter()
        {
            var userSetting = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            // Taking the ticket branch goes through CreateTicketPrinter, which also replaces the
            // shared TicketPrinter property.
            if (userSetting.IsMemberShareTicketPrinter)
            {
                return CreateTicketPrinter();
            }
            else
            {
                return CreateGoodPrinter();
            }
        }

        /// <summary>
        /// 钱箱列表
        /// </summary>
        /// <returns></returns>
        public List<KeyValueModel> GetCashBoxList()
        {
            // Keys are the enum member names, for example "GoodCashBox"; values are the labels run
            // through ResourceHelper.ToResourceString.
            return new List<KeyValueModel>() 
            {
                 new KeyValueModel() {Key = CashBoxType.NoUseCashBox.ToString(),Value=ResourceHelper.ToResourceString("不使用钱箱")},
                 new KeyValueModel() {Key = CashBoxType.GoodCashBox.ToString(), Value = ResourceHelper.ToResourceString("连接卖品打印机")},
                 new KeyValueModel() {Key = CashBoxType.TicketCashBox.ToString(), Value =  ResourceHelper.ToResourceString("连接影票打印机")}
            };
        }

        /// <summary>
        /// 打开钱箱
        /// </summary>
        /// <returns></returns>
        public bool OpenCashBox()
        {
            try
            {
                //查看设置            
                var userSetting = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
                // A missing CashBox setting, or a key other than the good or ticket value such as
                // NoUseCashBox, opens nothing and still returns true.
                if (userSetting.CashBox != null)
                {
                    switch (userSetting.CashBox.Key)
                    {
                        case CashBoxType.GoodCashBox:
                            return CreateGoodPrinter().OpenCashBox();
                        case CashBoxType.TicketCashBox:
                            return CreateTicketPrinter().OpenCashBox();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, whether in reading settings, building the printer or opening the
                // drawer, is logged, and the method reports false.
                Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// 钱箱测试
        /// </summary>
        /// <returns></returns>
        public bool OpenCashBoxTest(CashBoxType cashBoxType)
        {

            //查看设置            
            var userSetting = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);

            // The test opens the drawer named by the argument rather than the saved key, yet still
            // needs a saved CashBox; with no catch, exceptions reach the caller.
            if (userSetting.CashBox != null)
            {
                switch (cashBoxType)
                {
                    case CashBoxType.GoodCashBox:
                        return CreateGoodPrinter().OpenCashBox();
                    case CashBoxType.TicketCashBox:
                        return CreateTicketPrinter().OpenCashBox();
                }
            }
            return true;
        }

    }
}

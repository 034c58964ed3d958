/*
 * Exported through MEF as an IModule, this module's Initialize opens the print system server on a
 * background task, logs any failure, and returns null at once.
 */
namespace SolnoVo.Modules.PrinterService
{
    using SolnoVo.Contract;
    using SolnoVo.Contract.Interface.Frame;
    using SolnoVo.Contract.Interface.LogService;
    using SolnoVo.Contract.Interface.PrinterService;
    using System;
    using System.ComponentModel.Composition;
    using System.Threading.Tasks;

    [Export(typeof(IModule))]
    public class PrinterServiceModule : IModule, IDisposable
    {
        public void Dispose()
        {
        }

        public string Initialize()
        {
            // Initialize does not wait for this task, so the server may still be opening after it
            // returns.
            Task.Factory.StartNew(new Action(() =>
            {
                try
                {
                    Global.Container.GetExportedValue<IPrinterService>().OpenPrintSystemServer();
                }
                catch (Exception exception)
                {
                    // No caller awaits this task, so this log entry is the only record of a failed
                    // open.
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
            }));
            return null;
        }

        public decimal Priority
        {
            get
            {
                return 18M;
            }
        }
    }
}

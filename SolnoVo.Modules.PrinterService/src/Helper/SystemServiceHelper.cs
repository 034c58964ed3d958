using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace SolnoVo.Modules.PrinterService.Helper
{
    /// <summary>
    /// Windows service control for the print spooler (needs administrator rights).
    /// </summary>
    public static class SystemServiceHelper
    {
        /// <summary>
        /// Sets the service's start type to automatic (Start = 2 in its registry key).
        /// </summary>
        public static void AutoStartService(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName, true))
            {
                key.SetValue("Start", 2, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Starts the service when it is stopped and waits up to 30 seconds for it to run.
        /// </summary>
        public static void StartSystemService(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }
    }
}

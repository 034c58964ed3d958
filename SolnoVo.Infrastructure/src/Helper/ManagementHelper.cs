/*
 * Machine-level helpers: a MAC address string used as a device fingerprint, and starting the
 * system on-screen keyboard.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;

namespace SolnoVo.Infrastructure.Helper
{
    public static class ManagementHelper
    {
        /// <summary>
        /// 本机网卡的MAC地址（设备指纹），如 00:1A:2B:3C:4D:5E
        /// </summary>
        public static string GetMacAddress()
        {
            // Skips loopback adapters and adapters whose address is not six bytes long. Adapters
            // that are up sort first, and the first remaining address is taken.
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback && x.GetPhysicalAddress().GetAddressBytes().Length == 6)
                .OrderByDescending(x => x.OperationalStatus == OperationalStatus.Up)
                .Select(x => x.GetPhysicalAddress().GetAddressBytes())
                .FirstOrDefault();
            // Each byte becomes two uppercase hex digits joined by colons; with no matching
            // adapter the result is an empty string.
            return address == null ? string.Empty : string.Join(":", address.Select(x => x.ToString("X2")));
        }

        /// <summary>
        /// 打开系统软键盘
        /// </summary>
        public static void CallSystemKeyboard(Window owner)
        {
            try
            {
                Process.Start("osk.exe");
            }
            catch (Exception)
            {
                // 没有软键盘的系统上不做处理
            }
        }
    }
}
